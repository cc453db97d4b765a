/*
 * Edits a two-level import mapping tree in which each top-level node holds a table mapping and
 * each child holds a field mapping, and shows preview data to the right of it. The top level ends
 * with a Submit row that carries an add-table button, and each table's children end with a
 * PlaceHolder row that carries an add-field button; rows added later are moved just above those
 * trailing rows. Editors are chosen per cell from the row's MappingDefineType and the current
 * ConvertMode, and editor events write the chosen names straight back into the definition object
 * kept in each node's Tag. Most edits go through OnUIChanged, which removes the preview columns,
 * drops the preview DataSet and raises UIChanged, so Preview has to be called again after a
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

using LANNOLOR.Amelia.Tools.ExpressionEditor;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    public partial class ImportMappingGrid : UserControl
    {
        #region Private Data
        /// <summary>
        /// Supplies source table names, field names, data types and units; assigning it through
        /// SourceDataProvider refills the source table combo.
        /// </summary>
        private IImportUIDataProvider _sourceDataProvider;
        /// <summary>
        /// Supplies target table and field names, types and units; its ProviderType decides whether
        /// preview data is read from the first DataSet table (shape file) or from the table named
        /// like each mapping's target.
        /// </summary>
        private IImportUIDataProvider _targetDataProvider;
        /// <summary>
        /// Preview data from the last Preview call; OnUIChanged sets it to null, and while it is
        /// null the merge handler falls back to a fixed row limit of 2.
        /// </summary>
        private DataSet _dsPreview;
        /// <summary>
        /// Bounds of the Map button painted into the Source column header, recorded while that
        /// header is drawn and hit-tested in MouseUp; until the header has been drawn it is empty
        /// and matches no click.
        /// </summary>
        private Rectangle _buttonRect;
        /// <summary>
        /// Visible index of the first preview column: 0 is Target, 1 is Source, 2 is the separator
        /// added by Preview, and preview values start at 3. Column removals use this value minus
        /// one as a Columns collection index, which lines up because the separator is the third
        /// column added to the collection.
        /// </summary>
        private int _previewStartColumnIndex = 3;
        /// <summary>
        /// Chooses editors and auto-mapping rules: ImportFromSpatial maps onto existing target
        /// tables and fields, any other mode copies source names as target names.
        /// </summary>
        private ConvertMode _convertMode;
        #endregion

        #region UI Events

        /// <summary>
        /// Raised by OnUIChanged after the preview has been dropped, so a listener can revalidate
        /// or rebuild the preview.
        /// </summary>
        public event EventHandler UIChanged;

        #endregion

        public ImportMappingGrid()
        {
            InitializeComponent();
            // The designer captions are replaced with resource strings.
            columnSource.Caption = Resources.ImportMappingGrid_Source;
            columnTarget.Caption = Resources.ImportMappingGrid_Target;

            // Both mapping columns are fixed on the left so they stay in view while the preview
            // columns scroll sideways.
            columnTarget.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;
            columnSource.Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left;

            barButtonAutomap.Caption = Resources.ImportMappingGrid_Automap;
            barButtonProcess.Caption = Resources.ImportMappingGrid_Process_Topology;
            barButtonDeleteTable.Caption = Resources.ImportMappingGrid_Delete_Line;
            barButtonUserKey.Caption = Resources.ImportMappingGrid_Use_as_Key_Connection;
            barButtonUseExpression.Caption = Resources.ImportMappingGrid_Use_Expression;
            barButtonDeleteField.Caption = Resources.ImportMappingGrid_Delete_Line;
            barButtonDeleteAllLine.Caption = Resources.ImportMappingGrid_Delete_All_Lines;

            // Subscribed here rather than in the designer; the handler decides which cells of
            // placeholder, submit and preview rows get their Merge flag set.
            cellMergeTreeList.AllowMergeRowCells += cellMergeTreeList_AllowMergeRowCells;

            // The convert-mode target field list is fixed and filled once, whereas the spatial
            // target field combo is refilled per row each time editing starts.
            repositoryItemComboBoxConvertTargetField.Items.AddRange(FunctionHelper.GetPreDefinedConstGeoFields().ToArray());
        }

        /// <summary>
        /// Clears the tree before storing the mode, so no rows built under the old mode remain;
        /// afterwards the tree holds only the Submit row.
        /// </summary>
        public void ChangeConvertMode(ConvertMode newMode)
        {
            Clear();
            this._convertMode = newMode;
        }

        /// <summary>
        /// Sets e.Merge for cells that carry no value of their own. In the mapping columns only the
        /// Source cell of PlaceHolder and Submit rows is flagged, which are the rows whose Target
        /// cell shows an add button.
        /// </summary>
        private void cellMergeTreeList_AllowMergeRowCells(object sender, AllowMergeRowCellsEventArgs e)
        {
            SourceTargetMapping rowMapping = e.Node.Tag as SourceTargetMapping;

           // VisibleIndex 0 and 1 are Target and Source; the separator at 2 and the first preview
           // column at 3 match neither branch, so they are never flagged.
           if (e.CurrentColumn.VisibleIndex <= 1)
            {
                if (rowMapping != null)
                {
                    if (e.CurrentColumn == columnSource && (rowMapping.MappingDefineType == MappingDefinitionType.PlaceHolder || rowMapping.MappingDefineType == MappingDefinitionType.Submit))
                    {
                        e.Merge = true;
                        return;
                    }
                }
            }
            else if (e.CurrentColumn.VisibleIndex > _previewStartColumnIndex)
            {
                FieldMappingDefinition fieldMapping = rowMapping as FieldMappingDefinition;

                if (fieldMapping != null)
                {
                    // Field rows line up with preview data rows by position: the n-th child shows
                    // the n-th data row.
                    int rowIndex = e.Node.ParentNode.Nodes.IndexOf(e.Node);
                    TableMappingDefinition tableMapping = e.Node.ParentNode.Tag as TableMappingDefinition;
                    // Default limit while no preview data is present: children at index 3 or later
                    // get merged preview cells.
                    int lastPreviewRowIndex = 2;

                    if (_dsPreview != null && tableMapping != null)
                    {
                        DataTable previewTable = null;
                        // A shape file target yields a single preview table, so the first table is
                        // used whatever the target name is.
                        if (_targetDataProvider.ProviderType == DataProviderType.ShapeFile)
                        {
                            previewTable = _dsPreview.Tables.Count > 0 ? _dsPreview.Tables[0] : null;
                        }
                        else
                        {
                            foreach (DataTable dt in _dsPreview.Tables)
                            {
                                if (dt.TableName == tableMapping.Target)
                                {
                                    previewTable = dt;
                                    break;
                                }
                            }
                        }
                        if (previewTable != null)
                        {
                            // Count minus 2 is the index of the last real field, because the
                            // trailing PlaceHolder is the last child. Example: 4 fields plus the
                            // PlaceHolder and a preview table of 10 rows give Min(9, 3) = 3, so
                            // children 0 to 3 keep separate cells and the PlaceHolder at index 4
                            // is merged.
                            lastPreviewRowIndex = Math.Min(previewTable.Rows.Count - 1, e.Node.ParentNode.Nodes.Count - 2);
                        }
                    }

                    // Rows beyond the available data, including the PlaceHolder, hold no values
                    // and are merged across the preview.
                    if (rowIndex > lastPreviewRowIndex)
                    {
                        e.Merge = true;
                        return;
                    }

                    TreeListNode table = e.Node.ParentNode;
                    if (table != null)
                    {
                        // Preview columns past the table's child count are merged. Example: 5
                        // children give 3 + 5 - 1 = 7, so visible columns 4 to 7 stay separate and
                        // 8 onward are merged.
                        if (e.CurrentColumn.VisibleIndex > _previewStartColumnIndex + table.Nodes.Count - 1)
                        {
                            e.Merge = true;
                            return;
                        }
                    }
                }

                // Table rows: the Submit row is merged across every preview column after the
                // first, while a Map row, which holds the target column captions, keeps as many
                // separate columns as it has children.
                TableMappingDefinition tableRowMapping = rowMapping as TableMappingDefinition;
                if (tableRowMapping != null)
                {
                    if (tableRowMapping.MappingDefineType == MappingDefinitionType.Submit)
                    {
                        e.Merge = true;
                        return;
                    }
                    if(tableRowMapping.MappingDefineType == MappingDefinitionType.Map)
                    {
                        TreeListNode table = e.Node;
                        if (table != null)
                        {
                            if (e.CurrentColumn.VisibleIndex > _previewStartColumnIndex + table.Nodes.Count - 1)
                            {
                                e.Merge = true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        #region Properties and Methods

        /// <summary>
        /// Hidden from the designer because it is assigned at run time. Assigning a provider
        /// replaces the source table combo list; assigning null keeps the old list.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IImportUIDataProvider SourceDataProvider
        {
            get { return _sourceDataProvider; }
            set
            {
                _sourceDataProvider = value;
                if (_sourceDataProvider != null)
                {
                    repositoryItemComboBoxSrcTable.Items.Clear();
                    repositoryItemComboBoxSrcTable.Items.AddRange(_sourceDataProvider.GetAllTableNames());
                }
            }
        }

        /// <summary>
        /// Same pattern as SourceDataProvider: a non-null provider replaces the target table combo
        /// list, and null leaves it as it was.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IImportUIDataProvider TargetDataProvider
        {
            get { return _targetDataProvider; }
            set
            {
                _targetDataProvider = value;
                if (_targetDataProvider != null)
                {
                    repositoryItemComboBoxTargetTable.Items.Clear();
                    repositoryItemComboBoxTargetTable.Items.AddRange(_targetDataProvider.GetAllTableNames());
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// Rebuilds the whole tree inside one unbound load: each table with its fields and a
        /// trailing PlaceHolder, then a single Submit row last. An empty list leaves only the
        /// Submit row, which is how Clear resets the grid.
        /// </summary>
        public void SetTreeData(List<TableFieldsDefinition> tables)
        {
            cellMergeTreeList.ClearNodes();

            cellMergeTreeList.BeginUnboundLoad();
            foreach (var tableFields in tables)
            {
                _AddTableAndFields(tableFields);
            }
            // The Submit row carries the add-table button and has to stay the last top-level node,
            // because _AddNewTable inserts relative to it.
            TableMappingDefinition newTable = new TableMappingDefinition("", "", MappingDefinitionType.Submit);
            cellMergeTreeList.AppendNode(new object[] { newTable.Source, newTable.Target }, null, newTable);
            cellMergeTreeList.EndUnboundLoad();
        }

        /// <summary>
        /// Collects the definitions back out of the node tags, skipping the Submit row and every
        /// PlaceHolder, so only real tables and fields are returned. The returned objects are the
        /// node tags themselves, which lets _FillPreviewTable find each table's node again.
        /// </summary>
        public List<TableFieldsDefinition> GetTableFieldsMappings()
        {
            List<TableFieldsDefinition> tableFieldsMappings = new List<TableFieldsDefinition>();

            foreach (TreeListNode node in cellMergeTreeList.Nodes)
            {
                TableMappingDefinition tableMapping = node.Tag as TableMappingDefinition;
                if (tableMapping != null)
                {
                    if (tableMapping.MappingDefineType == MappingDefinitionType.Submit)
                    {
                        continue;
                    }
                    TableFieldsDefinition row = new TableFieldsDefinition(){ Table = tableMapping };
                    foreach (TreeListNode fieldNode in node.Nodes)
                    {
                        FieldMappingDefinition fieldMapping = fieldNode.Tag as FieldMappingDefinition;
                        if (fieldMapping != null)
                        {
                            if (fieldMapping.MappingDefineType == MappingDefinitionType.PlaceHolder)
                            {
                                continue;
                            }
                            row.Fields.Add(fieldMapping);
                        }
                    }
                    tableFieldsMappings.Add(row);
                }
            }

            return tableFieldsMappings;
        }

        /// <summary>
        /// Adds an empty Map table, with its own PlaceHolder, just above the Submit row.
        /// </summary>
        private void _AddNewTable()
        {
            TableFieldsDefinition tableFields = new TableFieldsDefinition
            {
                Table = new TableMappingDefinition("", "", MappingDefinitionType.Map)
            };

            // Index of the Submit row before the append. Example: 3 tables plus Submit give index
            // 3; the new node is appended at 4 and moved to 3, which pushes Submit to 4.
            int index = cellMergeTreeList.Nodes.Count - 1;

            TreeListNode tableNode = _AddTableAndFields(tableFields);

            cellMergeTreeList.SetNodeIndex(tableNode, index);
        }

        /// <summary>
        /// Adds an empty MapwithExpression field just above the table's trailing PlaceHolder, using
        /// the same append-then-move step as _AddNewTable.
        /// </summary>
        private void _AddNewField(TreeListNode tableNode)
        {
            FieldMappingDefinition fieldMapping = new FieldMappingDefinition("", "", MappingDefinitionType.MapwithExpression);

            int index = tableNode.Nodes.Count - 1;

            TreeListNode fieldNode = cellMergeTreeList.AppendNode(new object[] { fieldMapping.Source, fieldMapping.Target }, tableNode, fieldMapping);
            cellMergeTreeList.SetNodeIndex(fieldNode, index);
        }

        /// <summary>
        /// Appends a top-level table node, its field nodes in list order and a fresh PlaceHolder
        /// child, then expands it. Callers that need the node above the Submit row move it
        /// themselves.
        /// </summary>
        private TreeListNode _AddTableAndFields(TableFieldsDefinition table)
        {
            TreeListNode tableNode = cellMergeTreeList.AppendNode(new object[] { table.Table.Source, table.Table.Target }, null, table.Table);
            if (tableNode != null)
            {
                foreach (FieldMappingDefinition field in table.Fields)
                {
                    cellMergeTreeList.AppendNode(new object[] { field.Source, field.Target }, tableNode, field);
                }

                FieldMappingDefinition newField = new FieldMappingDefinition("", "", MappingDefinitionType.PlaceHolder);
                cellMergeTreeList.AppendNode(new object[] { newField.Source, newField.Target }, tableNode, newField);
                tableNode.ExpandAll();
            }

            return tableNode;
        }

        /// <summary>
        /// Merges automatic field mappings into an existing table node. A field is skipped when a
        /// MapwithExpression field with the same Source and Target was already present before the
        /// call; the incoming fields are not compared with each other.
        /// </summary>
        private void _AppendFields(TableMappingDefinition tableDefinition, List<FieldMappingDefinition> fielsDefinition)
        {
            // The node is found by Equals on its Tag, so the definition passed in must be the
            // node's own tag or equal to it.
            TreeListNode tableNode = cellMergeTreeList.Nodes.First(x => x.Tag.Equals(tableDefinition));

            if (tableDefinition != null && tableNode!=null)
            {
                List<FieldMappingDefinition> existingFields = new List<FieldMappingDefinition>();

                foreach (TreeListNode fieldNode in tableNode.Nodes)
                {
                    FieldMappingDefinition existingField = fieldNode.Tag as FieldMappingDefinition;
                    if (existingField != null && existingField.MappingDefineType == MappingDefinitionType.MapwithExpression)
                    {
                        existingFields.Add(existingField);
                    }
                }

                int index;

                foreach (FieldMappingDefinition fieldMapping in fielsDefinition)
                {
                    if (!existingFields.Exists(x => x.Source == fieldMapping.Source && x.Target == fieldMapping.Target))
                    {
                        // Recomputed for each insert so every new field lands just above the
                        // PlaceHolder and the incoming order is kept.
                        index = tableNode.Nodes.Count - 1;

                        TreeListNode fieldNode = cellMergeTreeList.AppendNode(new object[] { fieldMapping.Source, fieldMapping.Target }, tableNode, fieldMapping);

                        cellMergeTreeList.SetNodeIndex(fieldNode, index);
                    }
                }

                // Outside spatial import _MappingTable has just rewritten tableDefinition.Target,
                // so the table cell is updated to show it; in spatial mode the target table is
                // chosen by the user and left alone.
                if (_convertMode != ConvertMode.ImportFromSpatial)
                {
                    tableNode.SetValue(columnTarget, tableDefinition.Target);
                }
                tableNode.ExpandAll();
            }
        }

        /// <summary>
        /// Source field names of a table, or an empty list while no source provider is set, so
        /// editor lists end up empty rather than failing.
        /// </summary>
        private List<string> _GetSrcFields(string tableName)
        {
            if (_sourceDataProvider == null)
            {
                return new List<string>();
            }
            return _sourceDataProvider.GetTableFieldNames(tableName);
        }

        /// <summary>
        /// Unit text of a target field, or null while no target provider is set; callers store it
        /// as the field's UnitDescription.
        /// </summary>
        private string _GetTargetFieldUnit(string tableName, string field)
        {
            if (_targetDataProvider == null)
            {
                return null;
            }
            return _targetDataProvider.GetFieldUnit(tableName, field);
        }

        /// <summary>
        /// Target field names of a table, or an empty list while no target provider is set.
        /// </summary>
        private List<string> _GetTargetFields(string tableName)
        {
            if (_targetDataProvider == null)
            {
                return new List<string>();
            }
            return _targetDataProvider.GetTableFieldNames(tableName);
        }

        #endregion

        #endregion

        #region UI Events

        /// <summary>
        /// Picks the editor used while a mapping cell is being edited. The field combos are shared
        /// by every row, so their item lists are rebuilt here from the parent table of the row
        /// being edited; otherwise a row would offer the fields of whichever table was edited last.
        /// </summary>
        private void cellMergeTreeList_CustomNodeCellEditForEditing(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column.VisibleIndex < 2)
            {
                SourceTargetMapping mapping = e.Node.Tag as SourceTargetMapping;

                if (mapping != null)
                {
                    if (mapping.MappingDefineType == MappingDefinitionType.MapwithExpression)
                    {
                        if (e.Column == columnTarget)
                        {
                            // Spatial import offers the fields of the chosen target table; other
                            // modes offer the fixed list filled in the constructor.
                            if (_convertMode == ConvertMode.ImportFromSpatial)
                            {
                                TableMappingDefinition tableMapping = e.Node.ParentNode.Tag as TableMappingDefinition;
                                repositoryItemComboBoxTargetField.Items.Clear();
                                if (tableMapping != null)
                                {
                                    repositoryItemComboBoxTargetField.Items.AddRange(_GetTargetFields(tableMapping.Target));
                                }
                                e.RepositoryItem = repositoryItemComboBoxTargetField;
                            }
                            else
                            {
                                e.RepositoryItem = repositoryItemComboBoxConvertTargetField;
                            }
                        }
                        else
                        {
                            TableMappingDefinition tableMapping = e.Node.ParentNode.Tag as TableMappingDefinition;
                            repositoryItemComboBoxSrcField.Items.Clear();
                            if (tableMapping != null)
                            {
                                repositoryItemComboBoxSrcField.Items.AddRange(_GetSrcFields(tableMapping.Source));
                            }
                            e.RepositoryItem = repositoryItemComboBoxSrcField;
                        }
                    }
                    else if (mapping.MappingDefineType == MappingDefinitionType.Map)
                    {
                        if (e.Column == columnTarget)
                        {
                            if (_convertMode == ConvertMode.ImportFromSpatial)
                            {
                                e.RepositoryItem = repositoryItemComboBoxTargetTable;
                            }
                            else
                            {
                                e.RepositoryItem = repositoryItemTextEditExportTable;
                            }
                        }
                        else
                        {
                            e.RepositoryItem = repositoryItemComboBoxSrcTable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the editor used for displaying cells, so buttons and glyphs show even while no
        /// editor is open. Submit and PlaceHolder rows show an add button in the Target cell;
        /// mapping rows show the same editor kinds as the editing handler, without refilling any
        /// item list.
        /// </summary>
        private void cellMergeTreeList_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            SourceTargetMapping mapping = e.Node.Tag as SourceTargetMapping;

            if (mapping != null && e.Column.VisibleIndex < 2)
            {
                if (mapping.MappingDefineType == MappingDefinitionType.Submit)
                {
                    if (e.Column == columnTarget)
                    {
                        e.RepositoryItem = repositoryItemButtonEditTable;
                    }
                }
                else if (mapping.MappingDefineType == MappingDefinitionType.PlaceHolder)
                {
                    if (e.Column == columnTarget)
                    {
                        e.RepositoryItem = repositoryItemButtonEditField;
                    }
                }
                else if (mapping.MappingDefineType == MappingDefinitionType.MapwithExpression)
                {
                    if (e.Column == columnSource)
                    {
                        e.RepositoryItem = repositoryItemComboBoxSrcField;
                    }
                    else
                    {
                        if (_convertMode == ConvertMode.ImportFromSpatial)
                        {
                            e.RepositoryItem = repositoryItemComboBoxTargetField;
                        }
                        else
                        {
                            e.RepositoryItem = repositoryItemComboBoxConvertTargetField;
                        }
                    }
                }
                else if (mapping.MappingDefineType == MappingDefinitionType.Map)
                {
                    if (e.Column == columnSource)
                    {
                        e.RepositoryItem = repositoryItemComboBoxSrcTable;
                    }
                    else
                    {
                        if (_convertMode == ConvertMode.ImportFromSpatial)
                        {
                            e.RepositoryItem = repositoryItemComboBoxTargetTable;
                        }
                        else
                        {
                            e.RepositoryItem = repositoryItemTextEditExportTable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the chosen source table on the focused Map row and closes the editor so the new
        /// text is committed to the cell at once.
        /// </summary>
        private void repositoryItemComboBoxSrcTable_SelectedValueChanged(object sender, EventArgs e)
        {
            var node = cellMergeTreeList.FocusedNode;
            var srcComboBox = sender as ComboBoxEdit;
            var tableMapping = node.Tag as TableMappingDefinition;

            if (tableMapping != null && srcComboBox != null && tableMapping.MappingDefineType == MappingDefinitionType.Map)
            {
                tableMapping.Source = srcComboBox.Text;
            }

            cellMergeTreeList.CloseEditor();

            OnUIChanged();
        }

        /// <summary>
        /// Choosing a source column replaces any expression on the field, and the field's DataType
        /// is refreshed from the source provider using the parent table's Source and the chosen
        /// column.
        /// </summary>
        private void repositoryItemComboBoxSrcField_SelectedValueChanged(object sender, EventArgs e)
        {
            var node = cellMergeTreeList.FocusedNode;
            var srcComboBox = sender as ComboBoxEdit;
            FieldMappingDefinition fieldMapping = node.Tag as FieldMappingDefinition;
            TableMappingDefinition tableMapping = node.ParentNode.Tag as TableMappingDefinition;

            if (fieldMapping != null && tableMapping != null && srcComboBox!=null)
            {
                if (fieldMapping.MappingDefineType == MappingDefinitionType.MapwithExpression)
                {
                    fieldMapping.Source = srcComboBox.Text;
                    fieldMapping.Expression = null;
                    fieldMapping.DataType = _sourceDataProvider.GetFieldDataType(tableMapping.Source, fieldMapping.Source);
                }
            }

            OnUIChanged();
        }

        /// <summary>
        /// Stores the chosen target table on the focused Map row. Existing field rows are not
        /// remapped, so their target names stay as they were.
        /// </summary>
        private void repositoryItemComboBoxTargetTable_SelectedValueChanged(object sender, EventArgs e)
        {
            TreeListNode node = cellMergeTreeList.FocusedNode;

            TableMappingDefinition map = node.Tag as TableMappingDefinition;
            ComboBoxEdit comboBox = sender as ComboBoxEdit;

            if (map != null && comboBox != null)
            {
                if (map.MappingDefineType == MappingDefinitionType.Map)
                {
                    map.Target = comboBox.Text;
                }
            }

            cellMergeTreeList.CloseEditor();

            OnUIChanged();
        }

        private void repositoryItemComboBoxTargetField_SelectedValueChanged(object sender, EventArgs e)
        {
            var node = cellMergeTreeList.FocusedNode;
            var tragetComboBox = sender as ComboBoxEdit;
            FieldMappingDefinition field = node.Tag as FieldMappingDefinition;
            TableMappingDefinition tableMapping = node.ParentNode.Tag as TableMappingDefinition;

            if (tableMapping != null && field != null && tragetComboBox != null)
            {
                // The target is taken only when both the table's target and the chosen text are
                // non-empty, since the unit lookup needs both names.
                if (field.MappingDefineType == MappingDefinitionType.MapwithExpression && !string.IsNullOrEmpty(tableMapping.Target) && !string.IsNullOrEmpty(tragetComboBox.Text))
                {
                    field.Target = tragetComboBox.Text;
                    field.UnitDescription = _GetTargetFieldUnit(tableMapping.Target, field.Target);
                }
            }

            OnUIChanged();
        }

        /// <summary>
        /// Only MapwithExpression rows are deleted; PlaceHolder and Submit rows stay, so the add
        /// buttons remain. UIChanged is raised either way.
        /// </summary>
        private void barButtonDeleteField_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            FieldMappingDefinition field = cellMergeTreeList.FocusedNode.Tag as FieldMappingDefinition;
            if (field != null && field.MappingDefineType == MappingDefinitionType.MapwithExpression)
            {
                cellMergeTreeList.DeleteNode(cellMergeTreeList.FocusedNode);
            }

            OnUIChanged();
        }

        /// <summary>
        /// Only Map rows are deleted, together with their field children; the Submit row cannot be
        /// removed this way.
        /// </summary>
        private void barButtonDeleteTable_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TableMappingDefinition table = cellMergeTreeList.FocusedNode.Tag as TableMappingDefinition;
            if (table != null && table.MappingDefineType == MappingDefinitionType.Map)
            {
                cellMergeTreeList.DeleteNode(cellMergeTreeList.FocusedNode);
            }

            OnUIChanged();
        }

        /// <summary>
        /// Runs when the add-table button on the Submit row is clicked.
        /// </summary>
        private void repositoryItemButtonEditTable_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            _AddNewTable();

            OnUIChanged();
        }

        /// <summary>
        /// The button sits on a PlaceHolder row, so the focused node's parent is the table that
        /// receives the new field.
        /// </summary>
        private void repositoryItemButtonEditField_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            TreeListNode tableNode = cellMergeTreeList.FocusedNode.ParentNode;

            _AddNewField(tableNode);

            OnUIChanged();
        }

        /// <summary>
        /// A right-click opens the table or field context menu for the row under the pointer; any
        /// other button released inside the header Map button rectangle rebuilds the automatic
        /// mappings of every table.
        /// </summary>
        private void cellMergeTreeList_MouseUp(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = cellMergeTreeList.CalcHitInfo(e.Location);

            if (e.Button == MouseButtons.Right)
            {
                if (hitInfo.Node != null)
                {
                    // The row is focused only for a hit on a cell; the menu commands act on
                    // FocusedNode, so a hit elsewhere on the row leaves the previous focus in
                    // place.
                    if (hitInfo.HitInfoType == HitInfoType.Cell)
                    {
                        cellMergeTreeList.SetFocusedNode(hitInfo.Node);
                    }

                    SourceTargetMapping mapping = hitInfo.Node.Tag as SourceTargetMapping;

                    if (mapping != null)
                    {
                        if (mapping.MappingDefineType == MappingDefinitionType.Map)
                        {
                            popupMenuTable.ShowPopup(Control.MousePosition);
                        }
                        else if (mapping.MappingDefineType == MappingDefinitionType.MapwithExpression)
                        {
                            // Key connections apply only to spatial import, so the menu item is
                            // disabled in every other mode.
                            barButtonUserKey.Enabled = _convertMode == ConvertMode.ImportFromSpatial;
                            popupMenuField.ShowPopup(Control.MousePosition);
                        }
                    }
                }
            }
            else if (hitInfo.Column != null && _buttonRect.Contains(e.Location))
            {
                // Removes every MapwithExpression field of every Map table, walking backwards so
                // RemoveAt does not shift indices still to be visited; PlaceHolder rows are kept.
                foreach (TreeListNode tableNode in cellMergeTreeList.Nodes)
                {
                    TableMappingDefinition table = tableNode.Tag as TableMappingDefinition;
                    if (table != null && table.MappingDefineType == MappingDefinitionType.Map)
                    {
                        for (int i = tableNode.Nodes.Count - 1; i >= 0; i--)
                        {
                            FieldMappingDefinition field = tableNode.Nodes[i].Tag as FieldMappingDefinition;
                            if (field != null && field.MappingDefineType == MappingDefinitionType.MapwithExpression)
                            {
                                tableNode.Nodes.RemoveAt(i);
                            }
                        }
                    }
                }

                // Runs only after the removal, so each table is mapped onto a list that holds no
                // earlier automatic or manual field mappings.
                _MapingAllTable();
            }
        }

        /// <summary>
        /// Handles the extra glyph buttons of the combo editors; ShowingEditor calls it with the
        /// button under the mouse. A button captioned Map remaps the focused table from scratch,
        /// and a button tagged Expression opens the expression editor with a strict return type.
        /// </summary>
        private void repositoryItemButtonSourceField_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Caption == "Map")
            {
                TableMappingDefinition tableMapping = cellMergeTreeList.FocusedNode.Tag as TableMappingDefinition;

                cellMergeTreeList.BeginUnboundLoad();
                // Existing mapped fields are removed backwards so indices not yet visited stay
                // valid; the PlaceHolder is kept.
                for (int i = cellMergeTreeList.FocusedNode.Nodes.Count - 1; i >= 0; i--)
                {
                    FieldMappingDefinition field = cellMergeTreeList.FocusedNode.Nodes[i].Tag as FieldMappingDefinition;
                    if (field != null && field.MappingDefineType == MappingDefinitionType.MapwithExpression)
                    {
                        cellMergeTreeList.FocusedNode.Nodes.RemoveAt(i);
                    }
                }
                if (tableMapping != null)
                {
                    // _MappingTable may rewrite the table's Target before _AppendFields shows it
                    // in the table cell.
                    _AppendFields(tableMapping, _MappingTable(tableMapping));
                }
                cellMergeTreeList.EndUnboundLoad();
            }
            else if (e.Button.Tag != null && e.Button.Tag.Equals("Expression"))
            {
                ShowExpressionForm(true);
            }
        }

        /// <summary>
        /// Edits the focused field's expression in a modal editor. The editor receives every source
        /// column of the parent table with its DbType, plus the DbType of the target field, so it
        /// can check what the expression reads and returns.
        /// </summary>
        private void ShowExpressionForm(bool strictReturnType)
        {
            TreeListNode node = cellMergeTreeList.FocusedNode;

            FieldMappingDefinition fieldMapping = node.Tag as FieldMappingDefinition;
            TableMappingDefinition tableMapping = node.ParentNode.Tag as TableMappingDefinition;
            // In strict mode the return type is checked against the target field, so a target has
            // to be chosen before the editor can open.
            if (strictReturnType)
            {
                if (fieldMapping != null && string.IsNullOrEmpty(fieldMapping.Target))
                {
                    MessageBox.Show(Resources.ImportMappingGrid_Target_column_can_not_be_empty);
                    return;
                }
            }
            if (fieldMapping != null && tableMapping != null)
            {
                Dictionary<string, DbType> types = new Dictionary<string, DbType>();
                foreach (string name in _sourceDataProvider.GetTableFieldNames(tableMapping.Source))
                {
                    DbType dbType = _sourceDataProvider.GetFieldDataType(tableMapping.Source, name);
                    types.Add(name, dbType);
                }
                DbType targetType = _targetDataProvider.GetFieldDataType(tableMapping.Target, fieldMapping.Target);
                ExpressionEditorForm expressionEditor = new ExpressionEditorForm();
                expressionEditor.Initialize(fieldMapping.Expression, fieldMapping.Target, types, targetType, strictReturnType, null);
                if (expressionEditor.ShowDialog() == DialogResult.OK)
                {
                    // Setting Source to null marks the field as expression-driven; choosing a
                    // source column later clears the expression again.
                    fieldMapping.Source = null;
                    fieldMapping.Expression = expressionEditor.Expression;
                }
                // The editor is disposed only after its Expression has been read.
                expressionEditor.Dispose();
            }
        }

        /// <summary>
        /// Builds automatic field mappings for one table. Spatial import pairs source and target
        /// fields whose names match ignoring case, for example source Diameter with target
        /// DIAMETER. Other modes map each source field to a field of the same name, skip coordinate
        /// columns, and also overwrite tableMapping.Target.
        /// </summary>
        private List<FieldMappingDefinition> _MappingTable(TableMappingDefinition tableMapping)
        {
            List<FieldMappingDefinition> fieldMappings = new List<FieldMappingDefinition>();

            string srcTableName = tableMapping.Source;
            List<string> srcFields = _sourceDataProvider.GetTableFieldNames(srcTableName);
            if (_convertMode == ConvertMode.ImportFromSpatial)
            {
                string targetTableName = tableMapping.Target;
                List<string> targetFields = _targetDataProvider.GetTableFieldNames(targetTableName);
               
                foreach (string srcField in srcFields)
                {
                    // Find returns the first case-insensitive match, and that name becomes the
                    // mapping's target, so the target's own spelling is kept.
                    string field = targetFields.Find(x => String.Equals(srcField, x, StringComparison.OrdinalIgnoreCase));
                    if (field != null)
                    {
                        fieldMappings.Add(new FieldMappingDefinition(srcField, field, MappingDefinitionType.MapwithExpression) 
                        { 
                            DataType = _sourceDataProvider.GetFieldDataType(srcTableName,srcField),
                            UnitDescription = _targetDataProvider.GetFieldUnit(targetTableName, field) 
                        });
                    }
                }
            }
            else
            {
                // Non-spatial targets take the source table name, except a shape file target,
                // which gets an empty name.
                if (_targetDataProvider.ProviderType != DataProviderType.ShapeFile)
                {
                    tableMapping.Target = srcTableName;
                }
                else
                {
                    tableMapping.Target = string.Empty;
                }
                // Coordinate columns are left out of the field list; both sides are lower-cased
                // before comparing, so names such as x or TOX are skipped too.
                List<string> ignoredSrcNames = new List<string>{ "X", "Y", "FromX", "FromY","ToX","ToY" };
                foreach (string srcField in srcFields)
                {
                    if (ignoredSrcNames.Find(x => x.ToLower() == srcField.ToLower()) == null)
                    {
                        fieldMappings.Add(new FieldMappingDefinition(srcField, srcField, MappingDefinitionType.MapwithExpression) 
                        { 
                            DataType = _sourceDataProvider.GetFieldDataType(srcTableName, srcField),
                            UnitDescription = _sourceDataProvider.GetFieldUnit(srcTableName,srcField) 
                        });
                    }
                }
            }

            return fieldMappings;
        }

        /// <summary>
        /// Computes mappings for every table except the Submit row first, then inserts them all
        /// inside one unbound load. In non-spatial modes the first pass already writes new target
        /// names, which _AppendFields then shows in each table cell.
        /// </summary>
        private void _MapingAllTable()
        {
            Dictionary<TableMappingDefinition, List<FieldMappingDefinition>> tableFields = new Dictionary<TableMappingDefinition, List<FieldMappingDefinition>>();
            foreach (TreeListNode tableNode in cellMergeTreeList.Nodes)
            {
                TableMappingDefinition tableMapping = tableNode.Tag as TableMappingDefinition;

                if (tableMapping != null)
                {
                    if (tableMapping.MappingDefineType == MappingDefinitionType.Submit)
                    {
                        continue;
                    }
                    
                    List<FieldMappingDefinition> fieldMappings = _MappingTable(tableMapping);

                    tableFields.Add(tableMapping, fieldMappings);
                }
            }
            cellMergeTreeList.BeginUnboundLoad();
            foreach (var item in tableFields)
            {
                _AppendFields(item.Key, item.Value);
            }
            cellMergeTreeList.EndUnboundLoad();
        }

        /// <summary>
        /// Marks the focused field as key and clears the flag on every other mapped field of the
        /// same Map table, so this command leaves a single key field per table.
        /// </summary>
        private void barButtonUserKey_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListNode currentNode = cellMergeTreeList.FocusedNode;
            if (currentNode != null && currentNode.Tag is FieldMappingDefinition)
            {
                FieldMappingDefinition fieldMapping = currentNode.Tag as FieldMappingDefinition;
                if (fieldMapping.MappingDefineType == MappingDefinitionType.MapwithExpression)
                {
                    fieldMapping.IsKey = true;
                    TreeListNode parentNode = currentNode.ParentNode;
                    if (parentNode != null && parentNode.Tag is SourceTargetMapping)
                    {
                        SourceTargetMapping mapping = parentNode.Tag as SourceTargetMapping;
                        if (mapping.MappingDefineType == MappingDefinitionType.Map)
                        {
                            foreach (var item in parentNode.Nodes)
                            {
                                // The focused node keeps the flag just set; every other mapped
                                // field node of the table is cleared.
                                if (item != currentNode && item is TreeListNode)
                                {
                                    FieldMappingDefinition f = item.Tag as FieldMappingDefinition;
                                    if (f != null && f.MappingDefineType == MappingDefinitionType.MapwithExpression)
                                    {
                                        f.IsKey = false;
                                    }
                                }
                            }
                        }
                    }
                    // Repaints the tree after the flags change.
                    cellMergeTreeList.Refresh();
                }
            }

            OnUIChanged();
        }

        /// <summary>
        /// Any mapping change invalidates the preview, so the separator and every preview column
        /// are removed and _dsPreview is dropped before listeners are told. Removal runs from the
        /// last column down to collection index 2, leaving only Target and Source.
        /// </summary>
        protected void OnUIChanged()
        {
            // remove the preview column
            // when UI changed
            for (int i = cellMergeTreeList.Columns.Count - 1; i >= _previewStartColumnIndex - 1; i--)
            {
                cellMergeTreeList.Columns.RemoveAt(i);
            }
            _dsPreview = null;
            if (UIChanged != null)
            {
                UIChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Fills the bounds with light gray, the look shared by the separator, the preview header
        /// band and the caption row of each table.
        /// </summary>
        private void _PaintColumnHeaderBackground(Graphics g, Rectangle bounds)
        {
            SolidBrush bgBrush = new SolidBrush(System.Drawing.Color.LightGray);
            g.FillRectangle(bgBrush, bounds);
            bgBrush.Dispose();
        }

        /// <summary>
        /// Draws single-line, vertically centred black text, trimmed with an ellipsis when it does
        /// not fit the bounds.
        /// </summary>
        private void _PaintColumnHeaderText(Graphics g, Rectangle bounds, string text, StringAlignment align, Font font)
        {
            SolidBrush brush = new SolidBrush(System.Drawing.Color.Black);
            StringFormat sf = new StringFormat();
            sf.Alignment = align;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            g.DrawString(text, font, brush, bounds, sf);
            brush.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// Paints the separator column, and the preview cells of a table row, which name the target
        /// columns, like the column headers.
        /// </summary>
        private void cellMergeTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            // The preview cells of a Map table row hold the column names and units written by
            // _FillPreviewTable; field rows and the Submit row keep the default painting in
            // preview columns.
            TableMappingDefinition tableMapping = e.Node.Tag as TableMappingDefinition;
            if (e.Column.VisibleIndex == _previewStartColumnIndex - 1 ||
                (e.Column.VisibleIndex >= _previewStartColumnIndex && tableMapping != null && tableMapping.MappingDefineType == MappingDefinitionType.Map))
            {
                _PaintColumnHeaderBackground(e.Graphics, e.Bounds);
                _PaintColumnHeaderText(e.Graphics, e.Bounds, e.CellText, StringAlignment.Near, cellMergeTreeList.Font);
                // Handled stops the default cell painting, so only the header-like look is drawn.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Draws the Source header with a Map button at its right end, and paints the preview
        /// headers as one gray band carrying the preview title.
        /// </summary>
        private void cellMergeTreeList_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            if (e.Column == null)
            {
                return;
            }

            if (e.Column.VisibleIndex == 1)
            {
                Rectangle bounds = e.Bounds;
                // A 30 by 20 button placed 2 pixels in from the right edge. Example: a header with
                // Left 200 and Width 160 gives X = 328, covering 328 to 358. MouseUp tests clicks
                // against this same rectangle.
                _buttonRect = new Rectangle(bounds.Left + bounds.Width - 32, e.Bounds.Top, 30, 20);
                ColumnInfo info = e.ObjectArgs as ColumnInfo;
                // The standard header is drawn first so the button is painted on top of it.
                e.Painter.DrawObject(info);

                DrawButton(e.Graphics, repositoryItemButtonEditColHeader, _buttonRect);

                e.Handled = true;
            }
            else if (e.Column.VisibleIndex >= _previewStartColumnIndex)
            {
                // Only the first preview header draws the title, with its bounds widened over
                // every later preview column.
                if (e.Column.VisibleIndex == _previewStartColumnIndex)
                {
                    Rectangle textBounds = ((GraphicsInfoArgs)e.ObjectArgs).Bounds;

                    _PaintColumnHeaderBackground(e.Graphics, textBounds);

                    _PaintColumnHeaderText(e.Graphics, textBounds, Resources.Import_Grid_Preview_Title, StringAlignment.Near, e.Appearance.Font);

                    // Collection index 3 is the first preview column, so the loop adds widths from
                    // index 4 on. Example: three preview columns of width 100 give a title band
                    // 300 wide.
                    for (int i = _previewStartColumnIndex + 1; i < cellMergeTreeList.Columns.Count; i++)
                    {
                        textBounds.Width = textBounds.Width + cellMergeTreeList.Columns[i].Width;
                    }

                    ((GraphicsInfoArgs)e.ObjectArgs).Bounds = textBounds;

                    e.Handled = true;
                }
                else
                {
                    // Later preview headers draw no caption of their own, only the gray
                    // background.
                    _PaintColumnHeaderBackground(e.Graphics, ((GraphicsInfoArgs)e.ObjectArgs).Bounds);

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Paints a repository button editor into any rectangle without a live editor control: a
        /// view info is laid out for the bounds and drawn by the item's own painter through a
        /// temporary GraphicsCache, which is disposed afterwards.
        /// </summary>
        protected void DrawButton(Graphics g, RepositoryItemButtonEdit edit, Rectangle r)
        {
            ButtonEditViewInfo vInfo = edit.CreateViewInfo() as ButtonEditViewInfo;
            ButtonEditPainter painter = edit.CreatePainter() as ButtonEditPainter;
            if (vInfo != null)
            {
                vInfo.Bounds = r;
                vInfo.CalcViewInfo(g);
                ControlGraphicsInfoArgs cgInfo = new ControlGraphicsInfoArgs(vInfo, new GraphicsCache(g), r);
                if (painter != null)
                {
                    painter.Draw(cgInfo);
                }
                cgInfo.Cache.Dispose();
            }
        }

        /// <summary>
        /// Decides whether an in-place editor opens. Separator and preview cells never edit, a
        /// shape file table's Target cell is locked, and a press on an extra glyph of the target
        /// field or source table combo runs its command instead of opening the editor.
        /// </summary>
        private void cellMergeTreeList_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (cellMergeTreeList.FocusedNode == null)
            {
                return;
            }
            // Visible indices above 1 are the separator and the preview columns, which are
            // read-only.
            if (cellMergeTreeList.FocusedColumn.VisibleIndex > 1)
            {
                e.Cancel = true;
                return;
            }
            if (_targetDataProvider.ProviderType == DataProviderType.ShapeFile)
            {
                SourceTargetMapping mapping = cellMergeTreeList.FocusedNode.Tag as SourceTargetMapping;
                // For shape file targets the table's Target cell (visible index 0) is not
                // editable; _MappingTable sets that target to an empty name in non-spatial modes.
                if (mapping != null && mapping.MappingDefineType == MappingDefinitionType.Map && cellMergeTreeList.FocusedColumn.VisibleIndex == 0)
                {
                    e.Cancel = true;
                    return;
                }
            }
            // Without row view info there is no cell geometry to test the mouse against, so the
            // editor opens normally.
            RowInfo rInfo = cellMergeTreeList.ViewInfo.RowsInfo[cellMergeTreeList.FocusedNode];
            if (rInfo == null)
            {
                return;
            }

            CellInfo cInfo = rInfo[cellMergeTreeList.FocusedColumn];
            if (cInfo.Item == repositoryItemComboBoxTargetField || cInfo.Item == repositoryItemComboBoxSrcTable)
            {
                ButtonEditViewInfo eViewInfo = cInfo.EditorViewInfo as ButtonEditViewInfo;
                // The screen position of the mouse is converted to tree coordinates because this
                // event carries no location.
                Point p = Form.MousePosition;    
                Point localPoint = cellMergeTreeList.PointToClient(p);

                if (eViewInfo != null)
                {
                    EditorButtonObjectInfoArgs args = eViewInfo.ButtonInfoByPoint(localPoint);

                    // The Combo button still opens the dropdown; any other button (Map on the
                    // source table combo, Expression on the target field combo) is dispatched by
                    // its caption or tag, and the editor is cancelled.
                    if (args != null && args.Button.Kind != ButtonPredefines.Combo)
                    {
                        repositoryItemButtonSourceField_ButtonClick(this, new ButtonPressedEventArgs(args.Button));
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Preview data using tableFields definition and dataset source
        /// </summary>
        /// <param name="tableFieldsMappings">mapping definition from UI</param>
        /// <param name="ds">Preview data dataset</param>
        public void Preview(List<TableFieldsDefinition> tableFieldsMappings, DataSet ds)
        {
            // Stored so the merge handler can size merged areas from the real preview row counts.
            _dsPreview = ds;

            int nMaxCount = 0;
            // One preview column per field of the widest table. Example: tables with 3 and 5
            // fields give 5 columns, Field0 to Field4.
            tableFieldsMappings.ForEach(x => nMaxCount = Math.Max(nMaxCount, x.Fields.Count));

            cellMergeTreeList.BeginUnboundLoad();
            // Clear the existing preview columns
            for (int i = cellMergeTreeList.Columns.Count - 1; i > _previewStartColumnIndex - 2; i--)
            {
                // The condition i greater than the start index minus 2 means i of 2 or more: the
                // separator and old preview columns go, Target and Source stay.
                cellMergeTreeList.Columns.RemoveAt(i);
            }
            cellMergeTreeList.EndUnboundLoad();

            cellMergeTreeList.BeginUnboundLoad();

            // Add a seperator at PreviewStartColumn-1
            var clmSept = new DevExpress.XtraTreeList.Columns.TreeListColumn()
            {
                Name = "columnSeperator",
                Visible = true,
                VisibleIndex = _previewStartColumnIndex - 1,
                Width = 3,
                Fixed = DevExpress.XtraTreeList.Columns.FixedStyle.Left
            };
            // The separator is a fixed, read-only 3-pixel column; ShowingEditor blocks editing
            // there and CustomDrawNodeCell paints its cells like a header.
            clmSept.OptionsColumn.AllowSize = false;
            clmSept.OptionsColumn.AllowSort = false;
            clmSept.OptionsColumn.FixedWidth = true;
            clmSept.OptionsColumn.ReadOnly = true;
            clmSept.AppearanceHeader.BackColor = clmSept.AppearanceHeader.BackColor = System.Drawing.Color.LightGray;
            clmSept.AppearanceHeader.ForeColor = System.Drawing.Color.Black;
            cellMergeTreeList.Columns.Add(clmSept);

            // Add columns for current preview
            for (int i = 0; i < nMaxCount; i++)
            {
                // Preview columns take consecutive visible indices after the separator; their own
                // captions are not painted, because CustomDrawColumnHeader draws one title across
                // all of them.
                var clm = new DevExpress.XtraTreeList.Columns.TreeListColumn()
                {
                    Caption = Resources.Import_Grid_Preview_Title,
                    FieldName = "Field" + i,
                    Visible = true,
                    VisibleIndex = _previewStartColumnIndex + i,
                    Width = 100,
                };
                clm.OptionsColumn.AllowSort = false;
                cellMergeTreeList.Columns.Add(clm);
            }

            foreach (TableFieldsDefinition tableFields in tableFieldsMappings)
            {
                DataTable dt;
                if (_targetDataProvider.ProviderType == DataProviderType.ShapeFile)
                {
                    // A shape file target always reads the first table; other targets need a table
                    // named like the mapping's Target, and Enumerable.First throws
                    // InvalidOperationException when none matches.
                    dt = ds.Tables[0];
                }
                else
                {
                    dt = ds.Tables.Cast<DataTable>().First(x => x.TableName == tableFields.Table.Target);
                }
                _FillPreviewTable(tableFields, dt);
            }

            cellMergeTreeList.EndUnboundLoad();
        }

        /// <summary>
        /// Writes preview values into the tree: the table row gets each data column's name and
        /// target unit, and the n-th field row gets the n-th data row, one value per preview
        /// column.
        /// </summary>
        private void _FillPreviewTable(TableFieldsDefinition tableFields, DataTable dt)
        {
            TreeListNode table = null;
            // Find the table node to push values into
            foreach (TreeListNode node in cellMergeTreeList.Nodes)
            {
                // Matched with ==, so the definitions have to be the node tags, as
                // GetTableFieldsMappings returns them.
                if ((node.Tag as TableMappingDefinition) == tableFields.Table)
                {
                    table = node;
                    break;
                }
            }

            if (table != null)
            {
                int nValCount = dt.Columns.Count;
                // Table column infor push
                for (int i = 0; i < nValCount; i++)
                {
                    // Data column i goes to collection index i + 3, so dt must not have more
                    // columns than the preview columns Preview created.
                    var column = cellMergeTreeList.Columns[i + _previewStartColumnIndex];
                    // Example: a column DIAMETER with unit mm gives "DIAMETER mm"; a null unit
                    // leaves the name followed by a space.
                    string strVal = string.Format("{0} {1}", dt.Columns[i].ColumnName, _targetDataProvider.GetFieldUnit(tableFields.Table.Target, dt.Columns[i].ColumnName));
                    table.SetValue(column, strVal);
                }

                // Iterate have values nodes
                var fieldNode = table.FirstNode;
                // Rows are filled only while both data rows and fields remain. Example: 10 data
                // rows and 4 fields fill the first 4 field rows, and the PlaceHolder after them
                // gets no data.
                int nMaxIndex = Math.Min(dt.Rows.Count, tableFields.Fields.Count);
                for (int nRow = 0; nRow < nMaxIndex; nRow++)
                {
                    var row = dt.Rows[nRow];
                    if (fieldNode != null)
                    {
                        for (int nCol = 0; nCol < nValCount; nCol++)
                        {
                            var column = cellMergeTreeList.Columns[nCol + _previewStartColumnIndex];
                            fieldNode.SetValue(column, row[nCol]);
                        }

                        fieldNode = fieldNode.NextNode;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the tree, removes the separator and preview columns, and rebuilds the lone
        /// Submit row through SetTreeData.
        /// </summary>
        public void Clear()
        {
            cellMergeTreeList.ClearNodes();

            for (int i = cellMergeTreeList.Columns.Count - 1; i >= _previewStartColumnIndex - 1; i--)
            {
                cellMergeTreeList.Columns.RemoveAt(i);
            }

            this.SetTreeData(new List<TableFieldsDefinition>());
        }

       /// <summary>
       /// Opens the expression editor with a non-strict return type; any exception thrown on the
       /// way is shown in a message box instead of propagating.
       /// </summary>
       private void repositoryItemButtonEditExportTarget_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Tag != null && e.Button.Tag.Equals("Expression"))
                {
                    ShowExpressionForm(false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Copies the typed target table name onto the focused Map row; each change drops the
        /// preview through OnUIChanged.
        /// </summary>
        private void repositoryItemTextEditExportTable_EditValueChanged(object sender, EventArgs e)
        {
            TreeListNode node = cellMergeTreeList.FocusedNode;
            TextEdit textEdit = sender as TextEdit;

            TableMappingDefinition table = node.Tag as TableMappingDefinition;
            if (table != null && textEdit != null && table.MappingDefineType == MappingDefinitionType.Map)
            {
                table.Target = textEdit.Text;
            }

            OnUIChanged();
        }

        /// <summary>
        /// Copies the edited text into the focused mapped field's Target.
        /// </summary>
        private void repositoryItemButtonEditExportTargetField_EditValueChanged(object sender, EventArgs e)
        {
            TreeListNode node = cellMergeTreeList.FocusedNode;
            ButtonEdit exportEdit = sender as ButtonEdit;

            FieldMappingDefinition field = node.Tag as FieldMappingDefinition;
            if (field != null && exportEdit != null && field.MappingDefineType == MappingDefinitionType.MapwithExpression)
            {
                field.Target = exportEdit.Text;
            }

            OnUIChanged();
        }

        /// <summary>
        /// Stores the target field typed or picked from the predefined list onto the focused mapped
        /// field.
        /// </summary>
        private void repositoryItemComboBoxConvertTargetField_EditValueChanged(object sender, EventArgs e)
        {
            TreeListNode node = cellMergeTreeList.FocusedNode;

            ComboBoxEdit comboBox = sender as ComboBoxEdit;

            FieldMappingDefinition field = node.Tag as FieldMappingDefinition;
            if (field != null && comboBox != null && field.MappingDefineType == MappingDefinitionType.MapwithExpression)
            {
                field.Target = comboBox.Text;
            }

            OnUIChanged();
        }

        /// <summary>
        /// Same non-strict expression command as the export target editor, reached from the glyph
        /// next to the predefined field list.
        /// </summary>
        private void repositoryItemComboBoxConvertTargetField_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                if (e.Button.Tag != null && e.Button.Tag.Equals("Expression"))
                {
                    ShowExpressionForm(false);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
        }

        #endregion

        /// <summary>
        /// Adds automatic mappings for the focused table without removing existing ones;
        /// _AppendFields skips pairs already present. OnUIChanged is not called here, so the
        /// preview columns are left in place.
        /// </summary>
        private void barButtonAutomap_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TableMappingDefinition tableMapping = cellMergeTreeList.FocusedNode.Tag as TableMappingDefinition;

            cellMergeTreeList.BeginUnboundLoad();
            if (tableMapping != null)
            {
                _AppendFields(tableMapping, _MappingTable(tableMapping));
            }
            cellMergeTreeList.EndUnboundLoad();
        }

        private void barButtonUseExpression_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Strict return-type checking applies only in spatial import mode.
            this.ShowExpressionForm(_convertMode==ConvertMode.ImportFromSpatial);
        }

        /// <summary>
        /// The field menu opens on mapped field rows, so the focused node's parent is their table;
        /// all of its mapped fields are removed and the PlaceHolder is kept.
        /// </summary>
        private void barButtonDeleteAllLine_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var tableNode=cellMergeTreeList.FocusedNode.ParentNode;

            cellMergeTreeList.BeginUnboundLoad();
            for (int i = tableNode.Nodes.Count - 1; i >= 0; i--)
            {
                FieldMappingDefinition field = tableNode.Nodes[i].Tag as FieldMappingDefinition;
                if (field != null && field.MappingDefineType == MappingDefinitionType.MapwithExpression)
                {
                    tableNode.Nodes.RemoveAt(i);
                }
            }
            cellMergeTreeList.EndUnboundLoad();
        }
    }
}
