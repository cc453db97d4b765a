using System;
using System.Windows.Forms;
using LANNOLOR.Amelia.Infrastructure.Interface.Constants;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using Microsoft.Practices.CompositeUI;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    /// <summary>
    /// The start class of the module: the shell builds it through its WorkItem and calls Load, which puts
    /// the Import manager and the Advanced import manager in the shell's Tools menu.
    /// </summary>
    public class Module : ModuleInit
    {
        private WorkItem _rootWorkItem;

        /// <summary>
        /// The shell's WorkItem, which holds the services the views ask for.
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { _rootWorkItem = value; }
        }

        /// <summary>
        /// Adds the menu items that open the views.
        /// </summary>
        public override void Load()
        {
            base.Load();
            _AddMenuItem(Resources.ImportManager, _ShowView<SimpleImportForm>);
            _AddMenuItem(Resources.Advanced_ImportManager, _ShowView<AdvanceImportForm>);
        }

        private void _AddMenuItem(string caption, Action showView)
        {
            var menuItem = new ToolStripMenuItem(caption);
            menuItem.Click += delegate { showView(); };
            _rootWorkItem.UIExtensionSites[UIExtensionSiteNames.ToolsMenu].Add(menuItem);
        }

        /// <summary>
        /// Opens the view in a child WorkItem of its own, which builds it so that its presenter is
        /// injected, and shows it with its smart part info in the shell's dock manager workspace.
        /// </summary>
        private void _ShowView<TView>()
        {
            WorkItem workItem = _rootWorkItem.WorkItems.AddNew<WorkItem>();
            TView view = workItem.SmartParts.AddNew<TView>();
            workItem.Workspaces[WorkspaceNames.DockManagerWorkspace].Show(view);
        }
    }
}
