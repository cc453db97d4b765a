/*
 * Stand-in for the CABDevExpress smart-part info of the dock-manager workspace
 * (CABDevExpress.SmartPartInfos) and for the DevExpress docking style it carries
 * (DevExpress.XtraBars.Docking.DockingStyle).
 */
using System.Drawing;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>Where a dock panel sits; every view here floats.</summary>
    public enum DockingStyle
    {
        Float
    }
}

namespace CABDevExpress.SmartPartInfos
{
    /// <summary>How the dock-manager workspace shows a smart part.</summary>
    public class DockManagerSmartPartInfo : ISmartPartInfo
    {
        public string Title { get; set; }

        public DevExpress.XtraBars.Docking.DockingStyle Dock { get; set; }

        /// <summary>The size of the floating window.</summary>
        public Size FloatSize { get; set; }

        /// <summary>The screen location of the floating window.</summary>
        public Point FloatLocation { get; set; }
    }
}
