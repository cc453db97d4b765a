/*
 * Stand-in for the Composite UI Application Block's smart parts (Microsoft.Practices.CompositeUI.SmartParts):
 * the marker of views, the info a view gives a workspace about how to show it, and the workspace contract.
 */
using System;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>Marks a class as a view (smart part).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPartAttribute : Attribute
    {
    }

    /// <summary>How a workspace is to show a smart part; each workspace has its own kind.</summary>
    public interface ISmartPartInfo
    {
    }

    /// <summary>A smart part that gives, for the info type a workspace asks for, how to show it (or null).</summary>
    public interface ISmartPartInfoProvider
    {
        ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType);
    }

    /// <summary>A place that shows smart parts.</summary>
    public interface IWorkspace
    {
        /// <summary>Shows the smart part, or brings it forward when it is shown already.</summary>
        void Show(object smartPart);

        /// <summary>Stops showing the smart part; does nothing when the workspace does not show it.</summary>
        void Close(object smartPart);
    }
}
