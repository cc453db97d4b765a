/*
 * Stand-in for DevExpress WinForms (DevExpress.XtraTreeList.TreeList and DevExpress.XtraTreeList.ViewInfo):
 * a tree list control on plain WinForms. It paints the expanded nodes as rows of cells under a header,
 * each cell drawn by the repository item that CustomNodeCellEdit chooses; it focuses and selects on
 * click and keys, opens the editor that CustomNodeCellEditForEditing chooses over the focused cell,
 * posts its value (ValidatingEditor, CellValueChanged), toggles check boxes and copies the selection
 * as text. A derived control may join cells horizontally (IsMergedWithLeft).
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>A column header being painted.</summary>
    public class ColumnInfo : ObjectInfoArgs
    {
        public ColumnInfo(TreeListColumn column, Rectangle bounds)
        {
            Column = column;
            Bounds = bounds;
            Caption = column == null ? string.Empty : column.Caption;
        }

        public TreeListColumn Column { get; private set; }
        public string Caption { get; set; }
    }

    /// <summary>A displayed cell: its value, the repository item it is drawn with and that editor's layout.</summary>
    public class CellInfo
    {
        internal CellInfo(TreeListNode node, TreeListColumn column, Rectangle bounds, RepositoryItem item)
        {
            Node = node;
            Column = column;
            Bounds = bounds;
            Item = item;
            Value = node.GetValue(column);
            EditorViewInfo = item.CreateViewInfo();
            EditorViewInfo.Bounds = bounds;
            EditorViewInfo.EditValue = Value;
            EditorViewInfo.CalcViewInfo(null);
        }

        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        /// <summary>In the tree list's client coordinates; empty for a cell joined into its left neighbour.</summary>
        public Rectangle Bounds { get; private set; }
        public object Value { get; private set; }
        public RepositoryItem Item { get; private set; }
        /// <summary>Button bounds in the tree list's client coordinates.</summary>
        public BaseEditViewInfo EditorViewInfo { get; private set; }
    }

    /// <summary>A displayed node.</summary>
    public class RowInfo
    {
        private readonly TreeList _treeList;
        private readonly List<TreeList.CellLayout> _cells;

        internal RowInfo(TreeList treeList, TreeListNode node, Rectangle bounds, List<TreeList.CellLayout> cells)
        {
            _treeList = treeList;
            _cells = cells;
            Node = node;
            Bounds = bounds;
        }

        public TreeListNode Node { get; private set; }
        public Rectangle Bounds { get; private set; }

        public CellInfo this[TreeListColumn column]
        {
            get
            {
                TreeList.CellLayout cell = _cells.Find(c => c.Column == column);
                return new CellInfo(Node, column, cell == null ? Rectangle.Empty : cell.Bounds, _treeList.GetCellItem(Node, column, false));
            }
        }
    }

    public class RowInfoCollection
    {
        private readonly TreeList _treeList;

        internal RowInfoCollection(TreeList treeList)
        {
            _treeList = treeList;
        }

        /// <summary>The row of a node shown in the tree (its parents expanded), or null.</summary>
        public RowInfo this[TreeListNode node] { get { return _treeList.GetRowInfo(node); } }
    }

    public class TreeListViewInfo
    {
        internal TreeListViewInfo(TreeList treeList)
        {
            RowsInfo = new RowInfoCollection(treeList);
        }

        public RowInfoCollection RowsInfo { get; private set; }
    }
}

namespace DevExpress.XtraTreeList
{
    public class TreeList : Control, ISupportInitialize
    {
        private const int LevelIndent = 18;
        private const int CheckBoxWidth = 18;
        private static readonly Color FocusedRowColor = Color.FromArgb(100, 160, 230);
        private static readonly Color SelectedRowColor = Color.FromArgb(150, 195, 240);
        private static readonly Color GridLineColor = Color.FromArgb(222, 222, 222);

        private readonly TreeListColumnCollection _columns;
        private readonly List<TreeListColumn> _visibleColumns = new List<TreeListColumn>();
        private readonly TreeListNodes _nodes;
        private readonly TreeListMultiSelection _selection;
        private readonly TreeListOptionsView _optionsView;
        private readonly TreeListOptionsBehavior _optionsBehavior = new TreeListOptionsBehavior();
        private readonly TreeListOptionsCustomization _optionsCustomization = new TreeListOptionsCustomization();
        private readonly TreeListOptionsFilter _optionsFilter = new TreeListOptionsFilter();
        private readonly TreeListOptionsSelection _optionsSelection = new TreeListOptionsSelection();
        private readonly TreeListAppearanceCollection _appearance = new TreeListAppearanceCollection();
        private readonly RepositoryItemCollection _repositoryItems = new RepositoryItemCollection();
        private readonly RepositoryItemTextEdit _defaultItem = new RepositoryItemTextEdit();
        private readonly ColumnHeaderPainter _headerPainter = new ColumnHeaderPainter();
        private readonly VScrollBar _vScroll = new VScrollBar();
        private readonly HScrollBar _hScroll = new HScrollBar();
        private List<TreeListNode> _rows;
        private TreeListNode _focusedNode;
        private TreeListColumn _focusedColumn;
        private int _topRow;
        private int _unboundLoadCount;
        private bool _raisingCellValueChanged;
        private BaseEdit _activeEditor;
        private TreeListNode _editNode;
        private TreeListColumn _editColumn;
        private TreeListHitInfo _pendingEditorCell;

        public TreeList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            BackColor = SystemColors.Window;
            _columns = new TreeListColumnCollection(this);
            _nodes = new TreeListNodes(this, null);
            _selection = new TreeListMultiSelection(this);
            _optionsView = CreateOptionsView();
            NodesIterator = new TreeListNodesIterator(this);
            ViewInfo = new TreeListViewInfo(this);
            _vScroll.Visible = _hScroll.Visible = false;
            _vScroll.Scroll += (s, e) => _ScrollTo(e.NewValue);
            _hScroll.Scroll += (s, e) => Invalidate();
            Controls.Add(_vScroll);
            Controls.Add(_hScroll);
        }

        #region Events

        /// <summary>Which item draws a cell; raised whenever a cell is drawn, measured or hit-tested.</summary>
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        /// <summary>Which item's editor opens in a cell; starts from the item CustomNodeCellEdit chose.</summary>
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEditForEditing;
        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        /// <summary>After an edit is posted, and after SetValue outside BeginUnboundLoad and outside this event.</summary>
        public event CellValueChangedEventHandler CellValueChanged;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CheckNodeEventHandler BeforeCheckNode;
        public event NodeEventHandler AfterCheckNode;

        #endregion

        #region Properties

        public TreeListColumnCollection Columns { get { return _columns; } }
        /// <summary>The shown columns in on-screen order.</summary>
        public ReadOnlyCollection<TreeListColumn> VisibleColumns { get { return _visibleColumns.AsReadOnly(); } }
        public TreeListNodes Nodes { get { return _nodes; } }
        public TreeListMultiSelection Selection { get { return _selection; } }
        public TreeListNodesIterator NodesIterator { get; private set; }
        public TreeListViewInfo ViewInfo { get; private set; }
        public TreeListOptionsView OptionsView { get { return _optionsView; } }
        public TreeListOptionsBehavior OptionsBehavior { get { return _optionsBehavior; } }
        public TreeListOptionsCustomization OptionsCustomization { get { return _optionsCustomization; } }
        public TreeListOptionsFilter OptionsFilter { get { return _optionsFilter; } }
        public TreeListOptionsSelection OptionsSelection { get { return _optionsSelection; } }
        public TreeListAppearanceCollection Appearance { get { return _appearance; } }
        public RepositoryItemCollection RepositoryItems { get { return _repositoryItems; } }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        /// <summary>The open in-place editor, or null.</summary>
        public BaseEdit ActiveEditor { get { return _activeEditor; } }
        /// <summary>
        /// Here the height is read-only and follows the font: a font 13 pixels high gives 21. In
        /// DevExpress, TreeList.ColumnPanelRowHeight can also be set.
        /// </summary>
        public int ColumnPanelRowHeight { get { return Font.Height + 8; } }

        public TreeListNode FocusedNode
        {
            get { return _focusedNode; }
            set { _SetFocus(value, FocusedColumn); }
        }

        /// <summary>The column of the focused cell (the first shown column until one is chosen).</summary>
        public TreeListColumn FocusedColumn
        {
            get { return _focusedColumn != null && _focusedColumn.Visible ? _focusedColumn : _visibleColumns.FirstOrDefault(); }
            set { _SetFocus(_focusedNode, value); }
        }

        private int _RowHeight { get { return Font.Height + 7; } }

        #endregion

        #region Model

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            return AppendNode(nodeData, parentNode, (object)null);
        }

        /// <summary>
        /// Adds a node under parentNode (a root when null). An object[] nodeData gives the cell values in the
        /// order of the Columns collection; tag becomes the node's Tag. The first node added to a tree
        /// without a focused node gets the focus.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(this) { Tag = tag };
            var values = nodeData as object[];
            for (int i = 0; values != null && i < values.Length && i < _columns.Count; i++)
                node.StoreValue(_columns[i], values[i]);
            TreeListNodes owner = parentNode == null ? _nodes : parentNode.Nodes;
            owner.Insert(owner.Count, node);
            LayoutChanged();
            if (_focusedNode == null)
                FocusedNode = node;
            return node;
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, CheckState checkState)
        {
            TreeListNode node = AppendNode(nodeData, parentNode, (object)null);
            node.CheckState = checkState;
            return node;
        }

        /// <summary>Removes a node with its children; a focus inside it moves to the next shown node (else the one before).</summary>
        public void DeleteNode(TreeListNode node)
        {
            if (node.Owner != null)
                RemoveNodes(new List<TreeListNode> { node });
        }

        /// <summary>Removes nodes with their children, moving the focus out of them once.</summary>
        internal void RemoveNodes(List<TreeListNode> removed)
        {
            Func<TreeListNode, bool> inside = n => removed.Any(r => _IsInside(n, r));
            if (_editNode != null && inside(_editNode))
                _HideEditor();
            TreeListNode newFocus = _focusedNode;
            if (_focusedNode != null && inside(_focusedNode))
            {
                List<TreeListNode> rows = _VisibleRows();
                int first = rows.FindIndex(n => inside(n));
                newFocus = first < 0 ? removed[0].ParentNode
                    : rows.Skip(first).FirstOrDefault(n => !inside(n)) ?? (first > 0 ? rows[first - 1] : null);
            }
            foreach (TreeListNode selected in _selection.Where(inside).ToList())
                _selection.Remove(selected);
            foreach (TreeListNode node in removed)
                node.Owner.Detach(node);
            LayoutChanged();
            if (newFocus != _focusedNode)
                _SetFocus(newFocus, _focusedColumn);
        }

        public void ClearNodes()
        {
            _nodes.Clear();
        }

        /// <summary>The node's place among its siblings; -1 for a null node or a node in no collection.</summary>
        public int GetNodeIndex(TreeListNode node)
        {
            return node != null && node.Owner != null ? node.Owner.IndexOf(node) : -1;
        }

        /// <summary>Moves the node to that place among its siblings.</summary>
        public void SetNodeIndex(TreeListNode node, int index)
        {
            if (node == null)
                return;
            TreeListNodes owner = node.Owner;
            owner.Detach(node);
            owner.Insert(Math.Max(0, Math.Min(index, owner.Count)), node);
            LayoutChanged();
        }

        public void SetNodeCheckState(TreeListNode node, CheckState state)
        {
            node.CheckState = state;
        }

        public TreeListColumn GetColumnByVisibleIndex(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < _visibleColumns.Count ? _visibleColumns[visibleIndex] : null;
        }

        /// <summary>Batches changes: SetValue raises no CellValueChanged until the matching EndUnboundLoad.</summary>
        public void BeginUnboundLoad()
        {
            _unboundLoadCount++;
        }

        public void EndUnboundLoad()
        {
            _unboundLoadCount--;
            LayoutChanged();
        }

        public void SetFocusedNode(TreeListNode node)
        {
            FocusedNode = node;
        }

        public void MoveFirst()
        {
            FocusedNode = _nodes.Count > 0 ? _nodes[0] : null;
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub, so each property set between them takes
        /// effect at once. In DevExpress, TreeList holds back its layout updates until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Puts the selected nodes on the clipboard as text: one line per node, cells separated by tabs, a tab per level below the top one.</summary>
        public void CopyToClipboard()
        {
            List<TreeListNode> nodes = _selection.ToList();
            if (nodes.Count == 0)
                return;
            int topLevel = nodes.Min(n => n.Level);
            var lines = new List<string>();
            if (_optionsBehavior.CopyToClipboardWithColumnHeaders)
                lines.Add(string.Join("\t", _visibleColumns.Select(c => c.Caption)));
            foreach (TreeListNode node in nodes)
                lines.Add(new string('\t', node.Level - topLevel) + string.Join("\t", _visibleColumns.Select(c => node.GetDisplayText(c))));
            Clipboard.SetDataObject(string.Join("\r\n", lines), true);
        }

        /// <summary>Stores a cell value (into the open editor too, when it edits that cell) and raises CellValueChanged.</summary>
        internal void SetNodeValue(TreeListNode node, TreeListColumn column, object value)
        {
            node.StoreValue(column, value);
            if (_activeEditor != null && _editNode == node && _editColumn == column)
                _activeEditor.SetEditValueSilently(value);
            Invalidate();
            if (_unboundLoadCount == 0)
                _RaiseCellValueChanged(node, column, value);
        }

        internal void SetColumnVisibleIndex(TreeListColumn column, int visibleIndex)
        {
            _visibleColumns.Remove(column);
            if (visibleIndex >= 0)
                _visibleColumns.Insert(Math.Min(visibleIndex, _visibleColumns.Count), column);
            Invalidate();
        }

        /// <summary>A collapsed node takes the focus from a node hidden inside it.</summary>
        internal void NodeCollapsed(TreeListNode node)
        {
            if (_focusedNode != null && _focusedNode != node && _IsInside(_focusedNode, node))
                FocusedNode = node;
        }

        /// <summary>The shown rows have to be found again.</summary>
        internal void LayoutChanged()
        {
            _rows = null;
            Invalidate();
        }

        /// <summary>The item a cell is drawn with (or whose editor opens in it): column's, then the events'.</summary>
        internal RepositoryItem GetCellItem(TreeListNode node, TreeListColumn column, bool forEditing)
        {
            var e = new GetCustomNodeCellEditEventArgs(node, column, column.ColumnEdit);
            if (CustomNodeCellEdit != null)
                CustomNodeCellEdit(this, e);
            if (forEditing && CustomNodeCellEditForEditing != null)
            {
                e = new GetCustomNodeCellEditEventArgs(node, column, e.RepositoryItem);
                CustomNodeCellEditForEditing(this, e);
            }
            return e.RepositoryItem ?? _defaultItem;
        }

        protected virtual TreeListOptionsView CreateOptionsView()
        {
            return new TreeListOptionsView();
        }

        /// <summary>Whether a cell is drawn joined with the cell on its left; none is here.</summary>
        protected virtual bool IsMergedWithLeft(TreeListNode node, TreeListColumn column)
        {
            return false;
        }

        private void _RaiseCellValueChanged(TreeListNode node, TreeListColumn column, object value)
        {
            if (_raisingCellValueChanged || CellValueChanged == null)
                return;
            _raisingCellValueChanged = true;
            try
            {
                CellValueChanged(this, new CellValueChangedEventArgs(node, column, value));
            }
            finally
            {
                _raisingCellValueChanged = false;
            }
        }

        private static bool _IsInside(TreeListNode node, TreeListNode ancestor)
        {
            for (TreeListNode n = node; n != null; n = n.ParentNode)
            {
                if (n == ancestor)
                    return true;
            }
            return false;
        }

        /// <summary>Focuses a cell (a cell joined into its left neighbour gives the focus to that one).</summary>
        private void _SetFocus(TreeListNode node, TreeListColumn column)
        {
            for (TreeListNode parent = node == null ? null : node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (!parent.Expanded)
                    parent.Expanded = true;
            }
            column = _OwnerColumn(node, column);
            if (node == _focusedNode && column == _focusedColumn)
                return;
            if (_activeEditor != null && !_TryCloseEditor())
                _HideEditor();
            TreeListNode oldNode = _focusedNode;
            _focusedNode = node;
            _focusedColumn = column;
            if (node != oldNode)
            {
                if (node != null)
                {
                    if (!_selection.Contains(node))
                    {
                        _selection.Clear();
                        _selection.Add(node);
                    }
                    _ScrollIntoView(node);
                }
                if (FocusedNodeChanged != null)
                    FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(oldNode, node));
            }
            Invalidate();
        }

        #endregion

        #region Layout

        /// <summary>A column's place on screen: fixed columns first and not scrolled.</summary>
        private class ColumnLayout
        {
            public TreeListColumn Column;
            public Rectangle Bounds;
            public bool Fixed;
        }

        /// <summary>A drawn cell: its column, its bounds (less the tree indent), the columns joined into it.</summary>
        internal class CellLayout
        {
            public TreeListColumn Column;
            public Rectangle Bounds;
            public List<TreeListColumn> Joined = new List<TreeListColumn>();
        }

        private List<TreeListNode> _VisibleRows()
        {
            if (_rows == null)
            {
                _rows = new List<TreeListNode>();
                _AddVisible(_nodes, _rows);
            }
            return _rows;
        }

        private static void _AddVisible(TreeListNodes nodes, List<TreeListNode> rows)
        {
            foreach (TreeListNode node in nodes)
            {
                rows.Add(node);
                if (node.Expanded)
                    _AddVisible(node.Nodes, rows);
            }
        }

        private Rectangle _DataArea
        {
            get
            {
                return Rectangle.FromLTRB(0, ColumnPanelRowHeight, ClientSize.Width - (_vScroll.Visible ? _vScroll.Width : 0),
                    ClientSize.Height - (_hScroll.Visible ? _hScroll.Height : 0));
            }
        }

        private List<ColumnLayout> _LayoutColumns()
        {
            var result = new List<ColumnLayout>();
            List<TreeListColumn> ordered = _visibleColumns.Where(c => c.Fixed == FixedStyle.Left)
                .Concat(_visibleColumns.Where(c => c.Fixed != FixedStyle.Left)).ToList();
            int available = _DataArea.Width;
            int total = ordered.Sum(c => c.Width);
            int x = 0;
            for (int i = 0; i < ordered.Count; i++)
            {
                TreeListColumn column = ordered[i];
                int width = column.Width;
                if (_optionsView.AutoWidth && total > 0)
                    width = i == ordered.Count - 1 ? available - x : Math.Max(column.MinWidth, column.Width * available / total);
                bool isFixed = column.Fixed == FixedStyle.Left;
                int left = isFixed || _optionsView.AutoWidth ? x : x - _hScroll.Value;
                result.Add(new ColumnLayout { Column = column, Bounds = new Rectangle(left, 0, width, ColumnPanelRowHeight), Fixed = isFixed });
                x += width;
            }
            return result;
        }

        private int _FixedRight(List<ColumnLayout> layout)
        {
            return layout.Where(c => c.Fixed).Select(c => c.Bounds.Right).DefaultIfEmpty(0).Max();
        }

        private Rectangle _RowBounds(int rowIndex)
        {
            return new Rectangle(0, ColumnPanelRowHeight + (rowIndex - _topRow) * _RowHeight, _DataArea.Width, _RowHeight);
        }

        private int _IndentWidth(TreeListNode node)
        {
            return (node.Level + 1) * LevelIndent + (_optionsView.ShowCheckBoxes ? CheckBoxWidth : 0);
        }

        private Rectangle _ExpandButtonBounds(TreeListNode node, Rectangle row, List<ColumnLayout> layout)
        {
            int left = layout.Count > 0 ? layout[0].Bounds.Left : 0;
            return new Rectangle(left + node.Level * LevelIndent + 4, row.Top + (row.Height - 9) / 2, 9, 9);
        }

        private Rectangle _CheckBoxBounds(TreeListNode node, Rectangle row, List<ColumnLayout> layout)
        {
            int left = layout.Count > 0 ? layout[0].Bounds.Left : 0;
            return new Rectangle(left + (node.Level + 1) * LevelIndent, row.Top + (row.Height - 13) / 2, 13, 13);
        }

        /// <summary>The cells of a row, each widened over the cells joined to it.</summary>
        private List<CellLayout> _RowCells(TreeListNode node, Rectangle row, List<ColumnLayout> layout)
        {
            var cells = new List<CellLayout>();
            foreach (ColumnLayout column in layout)
            {
                var bounds = new Rectangle(column.Bounds.Left, row.Top, column.Bounds.Width, row.Height);
                if (cells.Count > 0 && IsMergedWithLeft(node, column.Column))
                {
                    CellLayout left = cells[cells.Count - 1];
                    left.Bounds = Rectangle.FromLTRB(left.Bounds.Left, row.Top, bounds.Right, row.Bottom);
                    left.Joined.Add(column.Column);
                    continue;
                }
                if (cells.Count == 0)
                    bounds = Rectangle.FromLTRB(Math.Min(bounds.Left + _IndentWidth(node), bounds.Right), row.Top, bounds.Right, row.Bottom);
                cells.Add(new CellLayout { Column = column.Column, Bounds = bounds });
            }
            foreach (CellLayout cell in cells)
                cell.Bounds = new Rectangle(cell.Bounds.X, cell.Bounds.Y, Math.Max(0, cell.Bounds.Width - 1), cell.Bounds.Height - 1);
            return cells;
        }

        /// <summary>The column of the cell that shows a column's cell in a node's row (itself unless joined).</summary>
        private TreeListColumn _OwnerColumn(TreeListNode node, TreeListColumn column)
        {
            int index = node == null ? -1 : _VisibleRows().IndexOf(node);
            if (index < 0 || column == null)
                return column;
            CellLayout cell = _RowCells(node, _RowBounds(index), _LayoutColumns()).Find(c => c.Joined.Contains(column));
            return cell == null ? column : cell.Column;
        }

        internal RowInfo GetRowInfo(TreeListNode node)
        {
            int index = _VisibleRows().IndexOf(node);
            if (index < 0)
                return null;
            Rectangle row = _RowBounds(index);
            return new RowInfo(this, node, row, _RowCells(node, row, _LayoutColumns()));
        }

        private Rectangle _CellBounds(TreeListNode node, TreeListColumn column)
        {
            RowInfo row = GetRowInfo(node);
            return row == null ? Rectangle.Empty : row[column].Bounds;
        }

        /// <summary>What is at a point in client coordinates: a header, a cell (the cell a joined one belongs to), an expand button or a check box.</summary>
        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            var hit = new TreeListHitInfo();
            List<ColumnLayout> layout = _LayoutColumns();
            int fixedRight = _FixedRight(layout);
            Func<Rectangle, bool, bool> contains = (r, isFixed) => r.Contains(pt) && (isFixed || pt.X >= fixedRight);
            if (pt.Y < ColumnPanelRowHeight)
            {
                ColumnLayout column = layout.FirstOrDefault(c => contains(c.Bounds, c.Fixed));
                if (column != null)
                {
                    hit.Column = column.Column;
                    hit.HitInfoType = HitInfoType.Column;
                }
                return hit;
            }
            List<TreeListNode> rows = _VisibleRows();
            int rowIndex = _topRow + (pt.Y - ColumnPanelRowHeight) / _RowHeight;
            if (!_DataArea.Contains(pt) || rowIndex >= rows.Count)
                return hit;
            hit.Node = rows[rowIndex];
            Rectangle row = _RowBounds(rowIndex);
            if (hit.Node.HasChildren && Rectangle.Inflate(_ExpandButtonBounds(hit.Node, row, layout), 3, 3).Contains(pt))
            {
                hit.HitInfoType = HitInfoType.Button;
                return hit;
            }
            if (_optionsView.ShowCheckBoxes && _CheckBoxBounds(hit.Node, row, layout).Contains(pt))
            {
                hit.HitInfoType = HitInfoType.NodeCheckBox;
                return hit;
            }
            foreach (CellLayout cell in _RowCells(hit.Node, row, layout))
            {
                if (contains(Rectangle.FromLTRB(cell.Bounds.Left, cell.Bounds.Top, cell.Bounds.Right + 1, cell.Bounds.Bottom + 1), cell.Column.Fixed == FixedStyle.Left))
                {
                    hit.Column = cell.Column;
                    hit.HitInfoType = HitInfoType.Cell;
                    break;
                }
            }
            return hit;
        }

        private int _RowCapacity { get { return Math.Max(1, _DataArea.Height / _RowHeight); } }

        private void _UpdateScrollBars()
        {
            int rowCount = _VisibleRows().Count;
            int columnsWidth = _visibleColumns.Sum(c => c.Width);
            bool needH = !_optionsView.AutoWidth && columnsWidth > ClientSize.Width;
            if (_hScroll.Visible != needH)
                _hScroll.Visible = needH;
            bool needV = rowCount > _RowCapacity;
            if (_vScroll.Visible != needV)
                _vScroll.Visible = needV;
            _vScroll.SetBounds(ClientSize.Width - _vScroll.Width, ColumnPanelRowHeight, _vScroll.Width, _DataArea.Height);
            _hScroll.SetBounds(0, ClientSize.Height - _hScroll.Height, _DataArea.Width, _hScroll.Height);
            _vScroll.Maximum = Math.Max(0, rowCount - 1);
            _vScroll.LargeChange = _RowCapacity;
            _topRow = Math.Max(0, Math.Min(_topRow, rowCount - _RowCapacity));
            _vScroll.Value = Math.Min(_topRow, _vScroll.Maximum);
            _hScroll.Maximum = Math.Max(0, columnsWidth - 1);
            _hScroll.LargeChange = Math.Max(1, _DataArea.Width);
            if (!needH)
                _hScroll.Value = 0;
        }

        private void _ScrollTo(int topRow)
        {
            if (_activeEditor != null && !_TryCloseEditor())
                return;
            _topRow = Math.Max(0, Math.Min(topRow, _VisibleRows().Count - _RowCapacity));
            Invalidate();
        }

        private void _ScrollIntoView(TreeListNode node)
        {
            int index = _VisibleRows().IndexOf(node);
            if (index >= 0 && index < _topRow)
                _topRow = index;
            else if (index >= _topRow + _RowCapacity)
                _topRow = index - _RowCapacity + 1;
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _UpdateScrollBars();
            Graphics g = e.Graphics;
            List<ColumnLayout> layout = _LayoutColumns();
            int fixedRight = _FixedRight(layout);
            List<TreeListNode> rows = _VisibleRows();
            using (var cache = new GraphicsCache(g))
            {
                for (int i = _topRow; i < rows.Count && _RowBounds(i).Top < _DataArea.Bottom; i++)
                    _PaintRow(g, cache, rows[i], _RowBounds(i), layout, fixedRight);
                _PaintHeaders(g, cache, layout, fixedRight);
            }
            _PlaceEditor();
        }

        private void _Clip(Graphics g, Rectangle bounds, bool isFixed, int fixedRight)
        {
            Rectangle area = _DataArea;
            g.SetClip(Rectangle.Intersect(bounds, Rectangle.FromLTRB(isFixed ? 0 : fixedRight, 0, area.Right, area.Bottom)));
        }

        private void _PaintRow(Graphics g, GraphicsCache cache, TreeListNode node, Rectangle row, List<ColumnLayout> layout, int fixedRight)
        {
            bool focused = node == _focusedNode;
            Color highlight = Color.Empty;
            if (focused && _optionsSelection.EnableAppearanceFocusedRow)
                highlight = _appearance.FocusedRow.Options.UseBackColor ? _appearance.FocusedRow.BackColor : FocusedRowColor;
            else if (_selection.Contains(node))
                highlight = SelectedRowColor;
            using (var pen = new Pen(GridLineColor))
            {
                foreach (CellLayout cell in _RowCells(node, row, layout))
                {
                    _Clip(g, Rectangle.FromLTRB(cell.Bounds.Left, row.Top, cell.Bounds.Right + 1, row.Bottom), cell.Column.Fixed == FixedStyle.Left, fixedRight);
                    _PaintCell(g, cache, node, cell, focused && cell.Column == FocusedColumn);
                    g.DrawLine(pen, cell.Bounds.Right, row.Top, cell.Bounds.Right, row.Bottom);
                }
                g.ResetClip();
                g.DrawLine(pen, row.Left, row.Bottom - 1, row.Right, row.Bottom - 1);
            }
            if (!highlight.IsEmpty)
            {
                using (var brush = new SolidBrush(Color.FromArgb(110, highlight)))
                    g.FillRectangle(brush, row);
            }
            if (layout.Count > 0)
            {
                _Clip(g, row, layout[0].Fixed, fixedRight);
                _PaintIndent(g, node, row, layout);
                g.ResetClip();
            }
        }

        private void _PaintCell(Graphics g, GraphicsCache cache, TreeListNode node, CellLayout cell, bool focusedCell)
        {
            RepositoryItem item = GetCellItem(node, cell.Column, false);
            object value = node.GetValue(cell.Column);
            var args = new CustomDrawNodeCellEventArgs(g, cell.Bounds, node, cell.Column, item.GetDisplayText(value));
            if (CustomDrawNodeCell != null)
                CustomDrawNodeCell(this, args);
            if (!args.Handled)
            {
                bool buttons = ShowButtonMode == ShowButtonModeEnum.ShowAlways || cell.Column.ShowButtonMode == ShowButtonModeEnum.ShowAlways || focusedCell;
                BaseEditViewInfo viewInfo = buttons ? item.CreateViewInfo() : new BaseEditViewInfo(item);
                BaseEditPainter painter = buttons ? item.CreatePainter() : new BaseEditPainter();
                viewInfo.Bounds = cell.Bounds;
                viewInfo.EditValue = value;
                viewInfo.CalcViewInfo(g);
                painter.Draw(new ControlGraphicsInfoArgs(viewInfo, cache, cell.Bounds));
            }
            if (focusedCell && _optionsSelection.EnableAppearanceFocusedCell)
            {
                AppearanceObject appearance = _appearance.FocusedCell;
                using (var pen = new Pen(appearance.Options.UseBorderColor ? appearance.BorderColor : SystemColors.Highlight))
                    g.DrawRectangle(pen, cell.Bounds.X, cell.Bounds.Y, cell.Bounds.Width - 1, cell.Bounds.Height - 1);
            }
        }

        private void _PaintIndent(Graphics g, TreeListNode node, Rectangle row, List<ColumnLayout> layout)
        {
            if (node.HasChildren)
            {
                Rectangle box = _ExpandButtonBounds(node, row, layout);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box);
                int cy = box.Top + box.Height / 2;
                g.DrawLine(Pens.Black, box.Left + 2, cy, box.Right - 2, cy);
                if (!node.Expanded)
                    g.DrawLine(Pens.Black, box.Left + box.Width / 2, box.Top + 2, box.Left + box.Width / 2, box.Bottom - 2);
            }
            if (!_optionsView.ShowCheckBoxes)
                return;
            Rectangle check = _CheckBoxBounds(node, row, layout);
            var args = new CustomDrawNodeCheckBoxEventArgs(g, check, node);
            if (CustomDrawNodeCheckBox != null)
                CustomDrawNodeCheckBox(this, args);
            if (args.Handled)
                return;
            ButtonState state = node.CheckState == CheckState.Unchecked ? ButtonState.Normal : ButtonState.Checked;
            if (args.ObjectArgs.State == ObjectState.Disabled)
                state |= ButtonState.Inactive;
            if (node.CheckState == CheckState.Indeterminate)
                ControlPaint.DrawMixedCheckBox(g, check, state);
            else
                ControlPaint.DrawCheckBox(g, check, state | ButtonState.Flat);
        }

        private void _PaintHeaders(Graphics g, GraphicsCache cache, List<ColumnLayout> layout, int fixedRight)
        {
            int right = 0;
            foreach (ColumnLayout column in layout.Where(c => !c.Fixed).Concat(layout.Where(c => c.Fixed)))
            {
                _Clip(g, column.Bounds, column.Fixed, fixedRight);
                _PaintHeader(g, cache, column.Column, column.Bounds);
                right = Math.Max(right, column.Bounds.Right);
            }
            g.ResetClip();
            if (right < ClientSize.Width)
                _PaintHeader(g, cache, null, Rectangle.FromLTRB(right, 0, ClientSize.Width, ColumnPanelRowHeight));
        }

        private void _PaintHeader(Graphics g, GraphicsCache cache, TreeListColumn column, Rectangle bounds)
        {
            var info = new ColumnInfo(column, bounds) { Cache = cache };
            var args = new CustomDrawColumnHeaderEventArgs(g, info, _headerPainter, new AppearanceObject { Font = Font });
            if (CustomDrawColumnHeader != null)
                CustomDrawColumnHeader(this, args);
            if (!args.Handled)
                _headerPainter.DrawObject(info);
        }

        /// <summary>Draws a header: its background, a raised border, its caption.</summary>
        private class ColumnHeaderPainter : ObjectPainter
        {
            public override void DrawObject(ObjectInfoArgs e)
            {
                var info = (ColumnInfo)e;
                AppearanceObject appearance = info.Column == null ? new AppearanceObject() : info.Column.AppearanceHeader;
                using (var brush = new SolidBrush(appearance.BackColor.IsEmpty ? SystemColors.Control : appearance.BackColor))
                    e.Graphics.FillRectangle(brush, e.Bounds);
                ControlPaint.DrawBorder3D(e.Graphics, e.Bounds, Border3DStyle.Etched, Border3DSide.Right | Border3DSide.Bottom);
                BaseEditPainter.DrawText(e.Graphics, info.Caption, Control.DefaultFont, Rectangle.Inflate(e.Bounds, -4, 0),
                    appearance.ForeColor.IsEmpty ? SystemColors.ControlText : appearance.ForeColor, HorzAlignment.Near);
            }
        }

        #endregion

        #region Editing

        /// <summary>
        /// Opens the editor of the focused cell: ShowingEditor may cancel; the editor is made from the item
        /// CustomNodeCellEditForEditing chooses, holds the cell value and lies over the cell; then ShownEditor.
        /// </summary>
        public void ShowEditor()
        {
            TreeListNode node = _focusedNode;
            TreeListColumn column = FocusedColumn;
            // Here a column whose OptionsColumn.ReadOnly is set opens no editor at all. In
            // DevExpress such a column still opens its editor, in read-only mode; only
            // OptionsColumn.AllowEdit set to false keeps the editor closed.
            if (_activeEditor != null || node == null || column == null || column.OptionsColumn.ReadOnly || _CellBounds(node, column).IsEmpty)
                return;
            var e = new CancelEventArgs();
            if (ShowingEditor != null)
                ShowingEditor(this, e);
            if (e.Cancel || node != _focusedNode || node.Owner == null)
                return;
            BaseEdit editor = GetCellItem(node, column, true).CreateEditor();
            if (editor == null)
                return;
            _ScrollIntoView(node);
            editor.InPlace = true;
            editor.SetEditValueSilently(node.GetValue(column));
            editor.Bounds = _CellBounds(node, column);
            editor.KeyDown += _OnEditorKeyDown;
            editor.Leave += _OnEditorLeave;
            _activeEditor = editor;
            _editNode = node;
            _editColumn = column;
            Controls.Add(editor);
            editor.Focus();
            if (ShownEditor != null)
                ShownEditor(this, EventArgs.Empty);
        }

        /// <summary>Posts the editor's value and closes it; an invalid value keeps it open.</summary>
        public void CloseEditor()
        {
            _TryCloseEditor();
        }

        private bool _TryCloseEditor()
        {
            if (_activeEditor == null)
                return true;
            if (!_PostEditor())
                return false;
            _HideEditor();
            return true;
        }

        /// <summary>A changed value goes through ValidatingEditor into the cell, then CellValueChanged.</summary>
        private bool _PostEditor()
        {
            object value = _activeEditor.EditValue;
            if (Equals(value, _editNode.GetValue(_editColumn)))
                return true;
            var e = new BaseContainerValidateEditorEventArgs(value);
            if (ValidatingEditor != null)
                ValidatingEditor(this, e);
            if (!e.Valid)
            {
                BaseEdit editor = _activeEditor;
                MessageBox.Show(e.ErrorText, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_activeEditor == editor)
                    editor.Focus();
                return false;
            }
            _editNode.StoreValue(_editColumn, e.Value);
            Invalidate();
            _RaiseCellValueChanged(_editNode, _editColumn, e.Value);
            return true;
        }

        /// <summary>Closes the editor without posting.</summary>
        private void _HideEditor()
        {
            BaseEdit editor = _activeEditor;
            if (editor == null)
                return;
            _activeEditor = null;
            _editNode = null;
            _editColumn = null;
            editor.KeyDown -= _OnEditorKeyDown;
            editor.Leave -= _OnEditorLeave;
            if (editor.ContainsFocus)
                Focus();
            Controls.Remove(editor);
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)editor.Dispose);
            else
                editor.Dispose();
            if (HiddenEditor != null)
                HiddenEditor(this, EventArgs.Empty);
            Invalidate();
        }

        /// <summary>Keeps the editor over its cell; closes it when the cell is no longer shown.</summary>
        private void _PlaceEditor()
        {
            if (_activeEditor == null)
                return;
            Rectangle bounds = _CellBounds(_editNode, _editColumn);
            if (bounds.IsEmpty || !_DataArea.IntersectsWith(bounds))
                _HideEditor();
            else if (_activeEditor.Bounds != bounds)
                _activeEditor.Bounds = bounds;
        }

        private void _OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (_TryCloseEditor())
                    Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                _HideEditor();
            }
            else
            {
                return;
            }
            e.Handled = e.SuppressKeyPress = true;
        }

        private void _OnEditorLeave(object sender, EventArgs e)
        {
            var editor = (BaseEdit)sender;
            if (!IsHandleCreated || Disposing || IsDisposed)
                return;
            BeginInvoke((MethodInvoker)delegate
            {
                if (_activeEditor == editor && !editor.ContainsFocus)
                    _TryCloseEditor();
            });
        }

        /// <summary>Opens the focused cell's editor and passes it the mouse press at a client point (a button, the text).</summary>
        private void _ShowEditorAndPress(Point p)
        {
            ShowEditor();
            BaseEdit editor = _activeEditor;
            if (editor == null)
                return;
            Point editorPoint = editor.PointToClient(PointToScreen(p));
            BeginInvoke((MethodInvoker)delegate
            {
                if (_activeEditor == editor)
                    editor.PressAt(editorPoint);
            });
        }

        private EditorButtonObjectInfoArgs _ButtonAt(TreeListNode node, TreeListColumn column, Point p)
        {
            RowInfo row = GetRowInfo(node);
            var viewInfo = row == null ? null : row[column].EditorViewInfo as ButtonEditViewInfo;
            return viewInfo == null ? null : viewInfo.ButtonInfoByPoint(p);
        }

        #endregion

        #region Mouse and keys

        private void _ToggleCheck(TreeListNode node)
        {
            var e = new CheckNodeEventArgs(node, node.CheckState, node.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            if (BeforeCheckNode != null)
                BeforeCheckNode(this, e);
            if (!e.CanCheck)
                return;
            node.CheckState = e.State;
            if (AfterCheckNode != null)
                AfterCheckNode(this, new NodeEventArgs(node));
        }

        /// <summary>Focuses the clicked cell; Ctrl toggles the node in the selection, Shift selects the range from the focused node.</summary>
        private void _ClickSelect(TreeListNode node, TreeListColumn column, Keys modifiers)
        {
            TreeListNode anchor = _focusedNode;
            List<TreeListNode> before = _selection.ToList();
            _SetFocus(node, column);
            if (!_optionsSelection.MultiSelect || modifiers == Keys.None)
            {
                _SelectOnly(node);
            }
            else if ((modifiers & Keys.Control) != 0)
            {
                _selection.Clear();
                _selection.Add(before);
                if (before.Contains(node))
                    _selection.Remove(node);
                else
                    _selection.Add(node);
            }
            else if ((modifiers & Keys.Shift) != 0 && anchor != null)
            {
                List<TreeListNode> rows = _VisibleRows();
                int from = rows.IndexOf(anchor);
                int to = rows.IndexOf(node);
                _selection.Clear();
                _selection.Add(rows.GetRange(Math.Min(from, to), Math.Abs(to - from) + 1));
            }
        }

        private void _SelectOnly(TreeListNode node)
        {
            _selection.Clear();
            if (node != null)
                _selection.Add(node);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _pendingEditorCell = null;
            if (_activeEditor != null && !_TryCloseEditor())
                return;
            if (!Focused)
                Focus();
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left)
                _OnLeftMouseDown(hit, e.Location);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// An expand button toggles; a check box goes through BeforeCheckNode. A plain click on a cell opens its
        /// editor at once on a painted button, or in a single-select tree; else a click on the focused cell
        /// opens it on mouse up.
        /// </summary>
        private void _OnLeftMouseDown(TreeListHitInfo hit, Point p)
        {
            if (hit.HitInfoType == HitInfoType.Button)
            {
                hit.Node.Expanded = !hit.Node.Expanded;
            }
            else if (hit.HitInfoType == HitInfoType.NodeCheckBox)
            {
                _ClickSelect(hit.Node, FocusedColumn, Keys.None);
                _ToggleCheck(hit.Node);
            }
            else if (hit.HitInfoType == HitInfoType.Cell)
            {
                bool wasFocused = hit.Node == _focusedNode && hit.Column == FocusedColumn;
                _ClickSelect(hit.Node, hit.Column, ModifierKeys);
                if (ModifierKeys != Keys.None)
                    return;
                bool singleSelect = !_optionsSelection.MultiSelect;
                if (_ButtonAt(hit.Node, hit.Column, p) != null || (singleSelect && !_optionsBehavior.ShowEditorOnMouseUp))
                    _ShowEditorAndPress(p);
                else if (singleSelect || wasFocused)
                    _pendingEditorCell = hit;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            TreeListHitInfo pending = _pendingEditorCell;
            _pendingEditorCell = null;
            if (pending == null || e.Button != MouseButtons.Left)
                return;
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (hit.Node != pending.Node || hit.Column != pending.Column)
                return;
            Point p = e.Location;
            BeginInvoke((MethodInvoker)delegate
            {
                if (_activeEditor == null && _focusedNode == pending.Node && FocusedColumn == pending.Column)
                    _ShowEditorAndPress(p);
            });
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (_optionsBehavior.AllowExpandOnDblClick && hit.HitInfoType == HitInfoType.Cell && hit.Node.HasChildren)
                hit.Node.Expanded = !hit.Node.Expanded;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            _ScrollTo(_topRow - e.Delta / 40);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>Arrows, Home/End and PageUp/PageDown move the focus; +/- expand and collapse; Enter/F2 edit; Space checks.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || e.Modifiers != Keys.None)
                return;
            List<TreeListNode> rows = _VisibleRows();
            int row = rows.IndexOf(_focusedNode);
            switch (e.KeyCode)
            {
                case Keys.Up: _FocusRow(row - 1); break;
                case Keys.Down: _FocusRow(row + 1); break;
                case Keys.PageUp: _FocusRow(row - _RowCapacity); break;
                case Keys.PageDown: _FocusRow(row + _RowCapacity); break;
                case Keys.Home: _FocusRow(0); break;
                case Keys.End: _FocusRow(rows.Count - 1); break;
                case Keys.Left: _FocusNextCell(-1); break;
                case Keys.Right: _FocusNextCell(1); break;
                case Keys.Add:
                case Keys.Oemplus:
                    if (_focusedNode != null) _focusedNode.Expanded = true;
                    break;
                case Keys.Subtract:
                case Keys.OemMinus:
                    if (_focusedNode != null) _focusedNode.Expanded = false;
                    break;
                case Keys.Enter:
                case Keys.F2:
                    ShowEditor();
                    break;
                case Keys.Space:
                    if (_focusedNode != null && _optionsView.ShowCheckBoxes) _ToggleCheck(_focusedNode);
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        private void _FocusRow(int row)
        {
            List<TreeListNode> rows = _VisibleRows();
            if (rows.Count == 0)
                return;
            TreeListNode node = rows[Math.Max(0, Math.Min(row, rows.Count - 1))];
            _SetFocus(node, FocusedColumn);
            _SelectOnly(node);
        }

        private void _FocusNextCell(int step)
        {
            RowInfo row = _focusedNode == null ? null : GetRowInfo(_focusedNode);
            if (row == null)
                return;
            List<CellLayout> cells = _RowCells(_focusedNode, row.Bounds, _LayoutColumns());
            int index = cells.FindIndex(c => c.Column == FocusedColumn) + step;
            if (index >= 0 && index < cells.Count)
                FocusedColumn = cells[index].Column;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        #endregion
    }
}
