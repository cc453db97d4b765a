/*
 * Carries a changed job configuration and the node-change action applied to it for a job change
 * event. The private setters mean both values are fixed once by the constructor. The constructor
 * takes the action first, then the job.
 */
using System;
using LANNOLOR.Amelia.Tools.ImportUI.Data;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    ///<summary>
    /// Event argument class that holds data for the JobChanged event.
    /// </summary>
    public class JobChangedArgs : EventArgs
    {
        public JobChangedArgs(NodeChangedAction action, JobConfiguration jobChanged)
        {
            JobChanged = jobChanged;
            Action = action;
        }

        /// <summary>
        /// Gets the Job
        /// </summary>
        public JobConfiguration JobChanged { get; private set; }

        /// <summary>
        /// Gets the Action
        /// </summary>
        public NodeChangedAction Action { get; private set; }
    
    }
}
