/*
 * Turns tree list rows into tab-separated text and selects every node a visible-node walk reaches.
 * Copying puts columns in on-screen order, joins each selected node's display texts with tabs,
 * writes one row per line under a flag line, and sets the result on the clipboard. Select-all
 * first collects the nodes through an operation, then replaces the selection between
 * BeginUnboundLoad and EndUnboundLoad.
 */
using System;
using System.Collections;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes.Operations;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    public class JobSectionCopyPasteFlag
    {
        public const string JobCopyOperationFlag = "JobCopyOperation";
        public const string SectionCopyOperationFlag = "SectionCopyOperation";
    }
    /// <summary>
    /// TreeListSelectionHelper is a collecton of methods which are used in jobcontrol and sectioncontrol
    /// </summary>
    public class TreeListSelectionHelper
    {
        /// <summary>
        /// get the selected row's text 
        /// e.g. selected column: colum1,colum2,column3, the result: node1value[colum1] + tab + node1value[colum2]+tab + node1value[colum3]
        /// </summary>
        public static string GetNodeText(TreeListNode node, TreeListColumn[] columns) 
        {
            // A null node gives an empty string, and so does an empty column array. For example,
            // columns A and B showing "1" and "2" build "1\t2\t", and the trailing tab is then cut
            // to give "1\t2".
            string str = string.Empty;
            if (node == null)
                return str;
            foreach (TreeListColumn s in columns)
                str = str + node.GetDisplayText(s) + "\t";
            if (str.EndsWith("\t")) 
                str = str.Remove(str.Length - "\t".Length, "\t".Length);
            return str;
        }

        public static string GetNodeText(TreeListNode node) 
        {
            if (node == null)
                return string.Empty;
            TreeList tree = node.TreeList;
            // Columns are taken by visible index so the text follows the displayed column order,
            // not the collection order.
            TreeListColumn[] columns = new TreeListColumn[tree.VisibleColumns.Count];
            for (int i = 0; i < tree.VisibleColumns.Count; i++)
                columns[i] = tree.GetColumnByVisibleIndex(i);
            return GetNodeText(node, columns);
        }

        /// <summary>
        /// Copy the selectd nodes' data to clipboad, preceded by a flag line
        /// </summary>
        public static void CopySelectedToClipboard(string flag, TreeList tree)
        {
            // With no selection the method returns early and the clipboard is left unchanged.
            if (tree == null || tree.Selection.Count == 0) return;
            string copy = flag + "\r\n";
            TreeListColumn[] columns = new TreeListColumn[tree.VisibleColumns.Count];
            for (int i = 0; i < tree.VisibleColumns.Count; i++)
                columns[i] = tree.GetColumnByVisibleIndex(i);
            // Rows below the top selected level are indented by a tab a level, as the paste reads them.
            int topLevel = int.MaxValue;
            foreach (TreeListNode node in tree.Selection)
                topLevel = Math.Min(topLevel, node.Level);
            foreach (TreeListNode node in tree.Selection)
                copy += new string('\t', node.Level - topLevel) + GetNodeText(node, columns) + "\r\n";
            // The last line break is trimmed, so two selected rows give "flag\r\nrow1\r\nrow2".
            if (copy.EndsWith("\r\n"))
                copy = copy.Remove(copy.Length - "\r\n".Length, "\r\n".Length);
            Clipboard.SetDataObject(copy);
        }

        /// <summary>
        /// unboundload the tree and add all treelist node to the selection 
        /// </summary>
        public static void SelectAll(TreeList tree) 
        {
            // Nodes are gathered before the selection is cleared, and only nodes this operation
            // visits end up selected.
            TreeListOperationAccumulateNode op = new TreeListOperationAccumulateNode();
            tree.NodesIterator.DoOperation(op);
            tree.BeginUnboundLoad();
            try 
            {
                tree.Selection.Clear();
                tree.Selection.Add(op.Nodes);
            } 
            finally 
            {
                // Because this runs in finally, the tree leaves unbound-load mode even if adding
                // to the selection throws.
                tree.EndUnboundLoad();
            }
        }
    }
    /// <summary>
    /// collect the visible tree nodes into the array list
    /// </summary>
    public class TreeListOperationAccumulateNode : TreeListVisibleNodeOperation 
    {
        /// <summary>
        /// Nodes are kept in visit order; a reused instance keeps appending to the same list.
        /// </summary>
        ArrayList al = new ArrayList();
        public override void Execute(TreeListNode node) 
        {
            al.Add(node);
        }
        public ArrayList Nodes { get { return al; } }
    }
}
