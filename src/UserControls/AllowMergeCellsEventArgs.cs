/*
 * The arguments of the merge requests of CellMergeTreeList: for a row, the node and the column whose cell
 * may join the cell on its left (Merge starts false).
 */
using System;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    /// <summary>
    /// Event argument class that holds data for the AllowMergeRowCells event.
    /// </summary>
    public class AllowMergeRowCellsEventArgs : EventArgs
    {
        public AllowMergeRowCellsEventArgs(TreeListNode node, TreeListColumn currentColumn)
        {
            Node = node;
            CurrentColumn = currentColumn;
        }

        /// <summary>
        /// Gets the node of the row
        /// </summary>
        public TreeListNode Node { get; private set; }

        /// <summary>
        /// Gets the column whose cell may be merged with the cell on its left
        /// </summary>
        public TreeListColumn CurrentColumn { get; private set; }

        /// <summary>
        /// Gets or sets whether the cell is merged with the cell on its left
        /// </summary>
        public bool Merge { get; set; }
    }

    /// <summary>
    /// Event argument class for a request whether cells of a column may be merged.
    /// </summary>
    public class AllowMergeColumnCellsEventArgs : EventArgs
    {
    }
}
