using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.DataModule.Services;
using LANNOLOR.Amelia.Infrastructure.Interface.Constants;
using LANNOLOR.Amelia.MapView.Interface.Services;
using LANNOLOR.Amelia.MapView.Services;
using LANNOLOR.Amelia.Navigator.Interface.Services;
using LANNOLOR.Amelia.Navigator.Services;
using LANNOLOR.Amelia.Tools.ImportUI;
using Microsoft.Practices.CompositeUI;
using Xunit;

// The views run on the test's thread with their own message loops; one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImportUI.Tests
{
    /// <summary>
    /// The module loaded into a root WorkItem as the stand-in shell loads it, over a copy of the model
    /// database; opens the views from the Tools menu and answers the dialogs they show.
    /// </summary>
    public abstract class TestShell : TempFolder
    {
        protected readonly ModelDatabase Database;
        protected readonly WorkItem RootWorkItem = new WorkItem();
        private readonly ToolStripMenuItem _toolsMenu = new ToolStripMenuItem();

        protected TestShell()
        {
            Database = CopyOfModel();
            RootWorkItem.Services.Add<IDataTableContainer>(Database);
            RootWorkItem.Services.Add<ISetupDataAccessor>(new SetupDataAccessor(null));
            RootWorkItem.Services.Add<IMapViewAccessor>(new MapViewAccessor());
            RootWorkItem.Workspaces.Add(new DockManagerWorkspace(null), WorkspaceNames.DockManagerWorkspace);
            RootWorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.ToolsMenu, _toolsMenu.DropDownItems);
            RootWorkItem.Items.AddNew<LANNOLOR.Amelia.Tools.ImportUI.Module>().Load();
        }

        public override void Dispose()
        {
            foreach (Form window in Application.OpenForms.Cast<Form>().ToList())
                window.Close();
            base.Dispose();
        }

        /// <summary>Opens a view from the Tools menu; gives its WorkItem.</summary>
        protected TView Open<TView>(string menuCaption, out WorkItem workItem)
        {
            _toolsMenu.DropDownItems.Cast<ToolStripItem>().Single(x => x.Text == menuCaption).PerformClick();
            Application.DoEvents();
            workItem = RootWorkItem.WorkItems.Last(x => x.SmartParts.OfType<TView>().Any());
            return workItem.SmartParts.OfType<TView>().Last();
        }

        /// <summary>A private field of a view, as the designer made it.</summary>
        protected static T Part<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Answers the modal dialogs that the next action shows, in order: a file dialog takes the answer as
        /// its file name, a message box has the button with the answer as text clicked. Gives the timer that
        /// answers, which stops when all are answered (stop it when a dialog may not come).
        /// </summary>
        protected static Timer Answer(params string[] answers)
        {
            var queue = new Queue<string>(answers);
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && !answered.Contains(x));
                if (dialog == null)
                    return;
                answered.Add(dialog);
                string answer = queue.Dequeue();
                if (queue.Count == 0)
                    timer.Stop();
                ComboBox fileNameBox = dialog.Controls.OfType<ComboBox>().Where(x => x.GetType() == typeof(ComboBox)).OrderBy(x => x.Top).FirstOrDefault();
                if (fileNameBox != null)
                {
                    fileNameBox.Text = answer;
                    answer = dialog.Controls.OfType<Button>().Any(x => x.Text == "Save") ? "Save" : "Open";
                }
                dialog.Controls.OfType<Button>().First(x => x.Text == answer).PerformClick();
            };
            timer.Start();
            return timer;
        }

        /// <summary>Runs the action on a thread of its own that can use the clipboard.</summary>
        protected static T OnStaThread<T>(Func<T> action)
        {
            T result = default(T);
            Exception error = null;
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    result = action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new InvalidOperationException("Clipboard thread failed", error);
            return result;
        }

        /// <summary>Edits a cell as a user does: focuses it, opens its editor, enters the value and posts it.</summary>
        protected static void Edit(TreeList tree, TreeListNode node, TreeListColumn column, object value)
        {
            tree.FocusedNode = node;
            tree.FocusedColumn = column;
            tree.ShowEditor();
            tree.ActiveEditor.EditValue = value;
            tree.CloseEditor();
        }
    }
}
