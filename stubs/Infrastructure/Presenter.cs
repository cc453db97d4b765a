/*
 * Stand-in for the shell's presenter base class (LANNOLOR.Amelia.Infrastructure.Interface): a presenter
 * that a view gets through [CreateNew], with its view, its WorkItem and the view's lifecycle calls.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANNOLOR.Amelia.Infrastructure.Interface
{
    /// <summary>The presenter of a view of type TView.</summary>
    public abstract class Presenter<TView> : IDisposable
    {
        /// <summary>The view; the view sets itself here.</summary>
        public TView View { get; set; }

        /// <summary>The WorkItem the presenter was built for.</summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>Called by the view when it is ready.</summary>
        public virtual void OnViewReady()
        {
        }

        /// <summary>Called when the view wants to close.</summary>
        public virtual void OnCloseView()
        {
        }

        /// <summary>Closes the view in the workspaces of the WorkItem and its parents and takes it out of the SmartParts.</summary>
        protected void CloseView()
        {
            for (WorkItem workItem = WorkItem; workItem != null; workItem = workItem.Parent)
            {
                foreach (IWorkspace workspace in workItem.Workspaces)
                    workspace.Close(View);
            }
            WorkItem.SmartParts.Remove(View);
        }

        /// <summary>Takes the presenter out of its WorkItem's Items, which ends its event subscriptions.</summary>
        public virtual void Dispose()
        {
            if (WorkItem != null)
                WorkItem.Items.Remove(this);
        }
    }
}
