using System.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using LANNOLOR.Amelia.Tools.ImportUI.UserControls;
using Xunit;

namespace ImportUI.Tests
{
    public class CellMergeTreeListTests
    {
        [Fact]
        public void AssignTakesTheMergeFlagOnlyFromOptionsOfItsOwnType()
        {
            var options = new CellMergeTreeListOptionsView { AllowHorizontalMerge = true };

            options.Assign(new TreeListOptionsView { ShowCheckBoxes = true });
            Assert.True(options.AllowHorizontalMerge);
            Assert.True(options.ShowCheckBoxes);

            options.Assign(new CellMergeTreeListOptionsView());
            Assert.False(options.AllowHorizontalMerge);
        }

        [Fact]
        public void AMergedCellBelongsToItsLeftNeighbourOnlyWhenHorizontalMergeIsOn()
        {
            var tree = new CellMergeTreeList(null) { Size = new Size(200, 100) };
            var property = new TreeListColumn { Visible = true };
            var value = new TreeListColumn { Visible = true };
            tree.Columns.AddRange(new[] { property, value });
            tree.AppendNode(new object[] { "Job1", "True" }, null);
            tree.AllowMergeRowCells += (s, e) => e.Merge = e.CurrentColumn == value;
            var inValueColumn = new Point(190, tree.ColumnPanelRowHeight + 5);

            Assert.Same(value, tree.CalcHitInfo(inValueColumn).Column);
            tree.OptionsView.AllowHorizontalMerge = true;
            TreeListHitInfo hit = tree.CalcHitInfo(inValueColumn);
            Assert.Same(property, hit.Column);
            Assert.Equal(HitInfoType.Cell, hit.HitInfoType);
        }
    }
}
