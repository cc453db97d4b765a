using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using LANNOLOR.Amelia.Tools.ImportUI.UserControls;
using Xunit;

namespace ImportUI.Tests
{
    public class TreeListSelectionHelperTests
    {
        [Fact]
        public void CopyWritesTheFlagLineAndTheSelectedRowsAsShownIndentedByLevel()
        {
            var tree = new CellMergeTreeList(null);
            var property = new TreeListColumn();
            var value = new TreeListColumn();
            tree.Columns.AddRange(new[] { property, value });
            value.VisibleIndex = 0;
            property.VisibleIndex = 1;
            var lookUp = new RepositoryItemLookUpEdit { DisplayMember = "Value", ValueMember = "Key" };
            lookUp.DataSource = new List<KeyValuePair<DayOfWeek, string>> { new KeyValuePair<DayOfWeek, string>(DayOfWeek.Friday, "Fri day") };
            tree.CustomNodeCellEdit += (s, e) => e.RepositoryItem = e.Column == value && e.Node.Tag != null ? lookUp : null;
            TreeListNode job = tree.AppendNode(new object[] { "Job1", "True" }, null);
            TreeListNode type = tree.AppendNode(new object[] { "Day", DayOfWeek.Friday }, job, "day");
            TreeListNode other = tree.AppendNode(new object[] { "Job2", "False" }, null);
            tree.Selection.Clear();
            tree.Selection.Add(other);
            tree.Selection.Add(type);

            string text = OnStaThread(() =>
            {
                TreeListSelectionHelper.CopySelectedToClipboard(JobSectionCopyPasteFlag.JobCopyOperationFlag, tree);
                return Clipboard.GetText();
            });

            Assert.Equal("JobCopyOperation\r\n\tFri day\tDay\r\nFalse\tJob2", text);
        }

        [Fact]
        public void SelectAllSelectsTheShownNodesOnly()
        {
            var tree = new CellMergeTreeList(null);
            tree.Columns.Add(new TreeListColumn { Visible = true });
            TreeListNode open = tree.AppendNode(new object[] { "open" }, null);
            TreeListNode child = tree.AppendNode(new object[] { "child" }, open);
            TreeListNode closed = tree.AppendNode(new object[] { "closed" }, null);
            tree.AppendNode(new object[] { "hidden" }, closed);
            open.ExpandAll();

            TreeListSelectionHelper.SelectAll(tree);

            Assert.Equal(new[] { open, child, closed }, tree.Selection.ToArray());
        }

        internal static T OnStaThread<T>(Func<T> action)
        {
            T result = default(T);
            Exception error = null;
            var thread = new Thread(() =>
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
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                throw new InvalidOperationException("Clipboard thread failed", error);
            return result;
        }
    }
}
