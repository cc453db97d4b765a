/*
 * A tree list that can draw a cell joined with the cell on its left. With OptionsView.AllowHorizontalMerge
 * on, it asks AllowMergeRowCells for every shown cell but the first of a row whenever it lays a row out;
 * a handler that sets Merge makes the cell part of its left neighbour, which then spans both.
 */
using System.ComponentModel;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    /// <summary>
    /// Tree list whose row cells can be merged horizontally
    /// </summary>
    public class CellMergeTreeList : TreeList
    {
        public CellMergeTreeList(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>
        /// Asks whether a cell is merged with the cell on its left
        /// </summary>
        public event AllowMergeRowCellsEventHandler AllowMergeRowCells;

        /// <summary>
        /// Gets the view options, with the horizontal merge switch
        /// </summary>
        public new CellMergeTreeListOptionsView OptionsView
        {
            get { return (CellMergeTreeListOptionsView)base.OptionsView; }
        }

        protected override TreeListOptionsView CreateOptionsView()
        {
            return new CellMergeTreeListOptionsView();
        }

        protected override bool IsMergedWithLeft(TreeListNode node, TreeListColumn column)
        {
            if (!OptionsView.AllowHorizontalMerge || AllowMergeRowCells == null)
                return false;
            AllowMergeRowCellsEventArgs e = new AllowMergeRowCellsEventArgs(node, column);
            AllowMergeRowCells(this, e);
            return e.Merge;
        }
    }
}
