/*
 * Stand-in for DevExpress WinForms (DevExpress.XtraTreeList and its Columns, Nodes, Nodes.Operations
 * namespaces): the tree list's columns, unbound nodes, selection, options, event arguments and the
 * node iterator. The control itself is in TreeList.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// FixedStyle has no Right member in this stub, unlike DevExpress, where a column can also be
    /// fixed to the right edge of the tree list.
    /// </summary>
    public enum FixedStyle { None, Left }

    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowMove = AllowSort = AllowSize = true;
        }

        public bool AllowMove { get; set; }
        public bool AllowSort { get; set; }
        public bool AllowSize { get; set; }
        public bool FixedWidth { get; set; }
        /// <summary>No editor opens in the column's cells.</summary>
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// A column. Node values are kept per column object. VisibleIndex is the place in the on-screen order
    /// (-1 = hidden); set before the column joins a tree, it is taken when it joins.
    /// </summary>
    public class TreeListColumn
    {
        private readonly TreeListOptionsColumn _optionsColumn = new TreeListOptionsColumn();
        private readonly AppearanceObject _appearanceHeader = new AppearanceObject();
        private int _visibleIndex = -1;
        private int _width = 75;

        public TreeListColumn()
        {
            Caption = string.Empty;
            MinWidth = 20;
        }

        public TreeList TreeList { get; internal set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public int MinWidth { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public StringAlignment ImageAlignment { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public FixedStyle Fixed { get; set; }
        public TreeListOptionsColumn OptionsColumn { get { return _optionsColumn; } }
        public AppearanceObject AppearanceHeader { get { return _appearanceHeader; } }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                if (TreeList != null)
                    TreeList.Invalidate();
            }
        }

        public int VisibleIndex
        {
            get { return TreeList != null ? TreeList.VisibleColumns.IndexOf(this) : _visibleIndex; }
            set
            {
                _visibleIndex = value;
                if (TreeList != null)
                    TreeList.SetColumnVisibleIndex(this, value);
            }
        }

        public bool Visible
        {
            get { return VisibleIndex >= 0; }
            set
            {
                if (value != Visible)
                    VisibleIndex = value ? int.MaxValue : -1;
            }
        }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList _treeList;

        internal TreeListColumnCollection(TreeList treeList)
        {
            _treeList = treeList;
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns)
                Add(column);
        }

        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            int visibleIndex = item.VisibleIndex;
            item.TreeList = _treeList;
            _treeList.SetColumnVisibleIndex(item, visibleIndex);
        }

        protected override void RemoveItem(int index)
        {
            TreeListColumn column = this[index];
            _treeList.SetColumnVisibleIndex(column, -1);
            column.TreeList = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(Count - 1);
        }

        protected override void SetItem(int index, TreeListColumn item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>An unbound node: cell values per column, a Tag, a check state and child nodes.</summary>
    public class TreeListNode
    {
        private readonly Dictionary<TreeListColumn, object> _values = new Dictionary<TreeListColumn, object>();
        private readonly TreeListNodes _nodes;
        private CheckState _checkState;
        private bool _expanded;

        internal TreeListNode(TreeList treeList)
        {
            TreeList = treeList;
            _nodes = new TreeListNodes(treeList, this);
        }

        public TreeList TreeList { get; private set; }
        public TreeListNodes Nodes { get { return _nodes; } }
        public object Tag { get; set; }

        /// <summary>The collection that holds this node; null once it is removed.</summary>
        internal TreeListNodes Owner { get; set; }

        public TreeListNode ParentNode { get { return Owner == null ? null : Owner.ParentNode; } }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        public bool HasChildren { get { return _nodes.Count > 0; } }
        public TreeListNode FirstNode { get { return _nodes.Count > 0 ? _nodes[0] : null; } }

        /// <summary>The next sibling, or null.</summary>
        public TreeListNode NextNode
        {
            get
            {
                int index = Owner == null ? -1 : Owner.IndexOf(this);
                return index >= 0 && index + 1 < Owner.Count ? Owner[index + 1] : null;
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                TreeList.LayoutChanged();
                if (!value)
                    TreeList.NodeCollapsed(this);
            }
        }

        /// <summary>Changes the box without the check events.</summary>
        public CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                _checkState = value;
                TreeList.Invalidate();
            }
        }

        public object this[TreeListColumn column]
        {
            get { return GetValue(column); }
            set { SetValue(column, value); }
        }

        public object GetValue(TreeListColumn column)
        {
            object value;
            return column != null && _values.TryGetValue(column, out value) ? value : null;
        }

        /// <summary>Sets a cell value; the tree list raises CellValueChanged (see TreeList.SetNodeValue).</summary>
        public void SetValue(TreeListColumn column, object value)
        {
            TreeList.SetNodeValue(this, column, value);
        }

        /// <summary>The text the cell shows, through the editor the tree list uses for it.</summary>
        public string GetDisplayText(TreeListColumn column)
        {
            return TreeList.GetCellItem(this, column, false).GetDisplayText(GetValue(column));
        }

        /// <summary>Expands this node and every node below it.</summary>
        public void ExpandAll()
        {
            _expanded = true;
            foreach (TreeListNode child in _nodes)
                child.ExpandAll();
            TreeList.LayoutChanged();
        }

        internal void StoreValue(TreeListColumn column, object value)
        {
            _values[column] = value;
        }
    }

    /// <summary>The child nodes of a node, or the root nodes of a tree list.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> _list = new List<TreeListNode>();

        internal TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
        }

        public TreeList TreeList { get; private set; }
        public TreeListNode ParentNode { get; private set; }
        public int Count { get { return _list.Count; } }
        public TreeListNode this[int index] { get { return _list[index]; } }

        public int IndexOf(TreeListNode node)
        {
            return _list.IndexOf(node);
        }

        /// <summary>Removes the node with its children, from whichever node of the tree holds it.</summary>
        public void Remove(TreeListNode node)
        {
            TreeList.DeleteNode(node);
        }

        public void RemoveAt(int index)
        {
            Remove(_list[index]);
        }

        public void Clear()
        {
            TreeList.RemoveNodes(new List<TreeListNode>(_list));
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Insert(int index, TreeListNode node)
        {
            _list.Insert(index, node);
            node.Owner = this;
        }

        internal void Detach(TreeListNode node)
        {
            _list.Remove(node);
            node.Owner = null;
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Something done to each node a walk of the tree visits.</summary>
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);

        /// <summary>Whether the walk goes on into the node's children.</summary>
        public virtual bool NeedsVisitChildren(TreeListNode node)
        {
            return true;
        }
    }

    /// <summary>An operation on the visible nodes: the walk enters only expanded nodes.</summary>
    public abstract class TreeListVisibleNodeOperation : TreeListOperation
    {
        public override bool NeedsVisitChildren(TreeListNode node)
        {
            return node.Expanded;
        }
    }

    public class TreeListNodesIterator
    {
        private readonly TreeList _treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            _treeList = treeList;
        }

        /// <summary>Runs the operation on the nodes from top to bottom, each parent before its children.</summary>
        public void DoOperation(TreeListOperation operation)
        {
            _Visit(_treeList.Nodes, operation);
        }

        private static void _Visit(TreeListNodes nodes, TreeListOperation operation)
        {
            foreach (TreeListNode node in nodes)
            {
                operation.Execute(node);
                if (operation.NeedsVisitChildren(node))
                    _Visit(node.Nodes, operation);
            }
        }
    }
}

namespace DevExpress.XtraTreeList
{
    /// <summary>When cells show their editor's buttons: Default = in the focused cell only.</summary>
    public enum ShowButtonModeEnum { Default, ShowAlways }

    /// <summary>
    /// Only five hit kinds exist in this stub, while DevExpress's HitInfoType also names other
    /// areas of the tree list, such as the row indicator and column edges.
    /// </summary>
    public enum HitInfoType { None, Column, Cell, Button, NodeCheckBox }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
    }

    /// <summary>The selected nodes; enumerated from top to bottom of the tree.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly TreeList _treeList;
        private readonly HashSet<TreeListNode> _nodes = new HashSet<TreeListNode>();

        internal TreeListMultiSelection(TreeList treeList)
        {
            _treeList = treeList;
        }

        public int Count { get { return _nodes.Count; } }

        public bool Contains(TreeListNode node)
        {
            return _nodes.Contains(node);
        }

        public void Add(TreeListNode node)
        {
            _nodes.Add(node);
            _treeList.Invalidate();
        }

        public void Add(IEnumerable nodes)
        {
            foreach (TreeListNode node in nodes)
                Add(node);
        }

        public void Remove(TreeListNode node)
        {
            _nodes.Remove(node);
            _treeList.Invalidate();
        }

        public void Clear()
        {
            _nodes.Clear();
            _treeList.Invalidate();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            var ordered = new List<TreeListNode>();
            _Collect(_treeList.Nodes, ordered);
            return ordered.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void _Collect(TreeListNodes nodes, List<TreeListNode> ordered)
        {
            foreach (TreeListNode node in nodes)
            {
                if (_nodes.Contains(node))
                    ordered.Add(node);
                _Collect(node.Nodes, ordered);
            }
        }
    }

    public class TreeListOptionsView : BaseOptions
    {
        public TreeListOptionsView()
        {
            AutoWidth = true;
            ShowIndicator = true;
        }

        /// <summary>Columns share the control's width.</summary>
        public bool AutoWidth { get; set; }
        public FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowCheckBoxes { get; set; }

        public override void Assign(BaseOptions options)
        {
            base.Assign(options);
            var view = options as TreeListOptionsView;
            if (view == null)
                return;
            AutoWidth = view.AutoWidth;
            HeaderFilterButtonShowMode = view.HeaderFilterButtonShowMode;
            ShowIndicator = view.ShowIndicator;
            ShowCheckBoxes = view.ShowCheckBoxes;
        }
    }

    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior()
        {
            AllowExpandOnDblClick = CopyToClipboardWithColumnHeaders = KeepSelectedOnClick = true;
        }

        public bool AllowExpandOnDblClick { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; }
        public bool KeepSelectedOnClick { get; set; }
        /// <summary>A click on the focused cell opens its editor on mouse up.</summary>
        public bool ShowEditorOnMouseUp { get; set; }
    }

    public class TreeListOptionsCustomization
    {
        /// <summary>
        /// Column moving starts off false in this stub, whereas DevExpress lets users drag column
        /// headers by default.
        /// </summary>
        public bool AllowColumnMoving { get; set; }
    }

    public class TreeListOptionsFilter
    {
        public bool AllowFilterEditor { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public TreeListOptionsSelection()
        {
            EnableAppearanceFocusedCell = EnableAppearanceFocusedRow = true;
        }

        public bool EnableAppearanceFocusedCell { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; }
        /// <summary>Ctrl and Shift clicks select several nodes.</summary>
        public bool MultiSelect { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        private readonly AppearanceObject _focusedCell = new AppearanceObject();
        private readonly AppearanceObject _focusedRow = new AppearanceObject();

        public AppearanceObject FocusedCell { get { return _focusedCell; } }
        public AppearanceObject FocusedRow { get { return _focusedRow; } }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    /// <summary>Before a user toggles a check box; CanCheck = false vetoes it.</summary>
    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state) : base(node)
        {
            PrevState = prevState;
            State = state;
            CanCheck = true;
        }

        public CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; }
    }

    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node)
        {
            Column = column;
            Value = value;
        }

        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>Which repository item a cell uses; RepositoryItem starts as the one found so far.</summary>
    public class GetCustomNodeCellEditEventArgs : EventArgs
    {
        public GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, RepositoryItem item)
        {
            Node = node;
            Column = column;
            RepositoryItem = item;
        }

        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    /// <summary>The painting of an element; Handled = true leaves out the default painting.</summary>
    public abstract class CustomDrawEventArgs : EventArgs
    {
        protected CustomDrawEventArgs(Graphics graphics, Rectangle bounds, ObjectInfoArgs objectArgs)
        {
            Graphics = graphics;
            Bounds = bounds;
            ObjectArgs = objectArgs;
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public ObjectInfoArgs ObjectArgs { get; private set; }
        public bool Handled { get; set; }
    }

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
    {
        public CustomDrawColumnHeaderEventArgs(Graphics graphics, ViewInfo.ColumnInfo columnInfo, ObjectPainter painter, AppearanceObject appearance)
            : base(graphics, columnInfo.Bounds, columnInfo)
        {
            Column = columnInfo.Column;
            Painter = painter;
            Appearance = appearance;
        }

        /// <summary>The column, or null for the header area right of the last column.</summary>
        public TreeListColumn Column { get; private set; }
        public ObjectPainter Painter { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCellEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node, TreeListColumn column, string cellText)
            : base(graphics, bounds, null)
        {
            Node = node;
            Column = column;
            CellText = cellText;
        }

        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public string CellText { get; private set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(Graphics graphics, Rectangle bounds, TreeListNode node)
            : base(graphics, bounds, new ObjectInfoArgs { Bounds = bounds, State = ObjectState.Normal })
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);
}
