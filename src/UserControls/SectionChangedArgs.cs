/*
 * Carries a changed section configuration and the node-change action applied to it for a section
 * change event. The private setters mean both values are fixed once by the constructor. The
 * constructor takes the action first, then the section.
 */
using System;
using LANNOLOR.Amelia.Tools.ImportUI.Data;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    ///<summary>
    /// Event argument class that holds data for the SectionChanged event.
    /// </summary>
    public class SectionChangedArgs : EventArgs
    {
        public SectionChangedArgs(NodeChangedAction action, SectionConfiguration changeSecConfig)
        {
            ChangedSection = changeSecConfig;
            Action = action;
        }

        /// <summary>
        /// Gets the changed section
        /// </summary>
        public SectionConfiguration ChangedSection { get; private set; }

        /// <summary>
        /// Gets the Action
        /// </summary>
        public NodeChangedAction Action { get; private set; }
    
    }
}
