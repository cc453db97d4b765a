/*
 * Edits the sections of an import job as a two-column tree. Each root row is a section, and its
 * children are properties such as Source, Target and SelectionMode, plus an Assignment row that
 * holds field-to-field mappings. Each row's Tag is a TablePropertyValue, and the same objects are
 * held in the SectionConfiguration entries of _lstSectionConfigs, so writing a Tag's Property or
 * Value also changes what the host later reads through GetCurrentJobSections. The target provider
 * (via WorkItem), the source provider and the job configuration must be set before sections are
 * added, because the add, edit and mapping paths read those fields. Each cell's editor is chosen
 * by row type and convert mode, with table and field lists filled from the providers when an
 * editor opens; section additions, removals and moves are reported through JobSectionChanged,
 * while cell edits and deletions raise UIChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Tools.ExpressionEditor;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using Microsoft.Practices.CompositeUI;
using DataTable = System.Data.DataTable;
using TransferMode = LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.TransferMode;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    public partial class TableConfigControl : UserControl
    {
        #region Private fields
        /// <summary>
        /// Stored by the WorkItem setter, whose services supply the container used to build
        /// _targetDataProvider.
        /// </summary>
        private WorkItem _workItem;

        /// <summary>
        /// Provider for the job's target side, built from the IDataTableContainer service. It stays
        /// null when that service was never found, and then target table and field lists stay empty
        /// and ByAttribute mapping produces no pairs.
        /// </summary>
        private IImportUIDataProvider _targetDataProvider;
        /// <summary>
        /// Source-side provider set by SetSourceDataProvider; it lists source tables and fields for
        /// the editors, the automatic mapping and the expression editor, which shows a message when
        /// it is null.
        /// </summary>
        private IImportUIDataProvider _sourceDataProvider;
        /// <summary>
        /// One SectionConfiguration per section row added through _AddNewSection or _AppendSection;
        /// entries are matched to rows by reference between their Section object and the row's Tag,
        /// not by name.
        /// </summary>
        private readonly List<SectionConfiguration> _lstSectionConfigs = new List<SectionConfiguration>();
        /// <summary>
        /// Job settings read for SourceMask, TargetMask, TargetType and Variables, and for the job
        /// variables offered as target fields; while it is null, adding a section does nothing.
        /// </summary>
        private JobConfiguration _jobConfiguration;
        /// <summary>
        /// Chooses between mapping onto existing target attributes (ConvertMode.ByAttribute) and
        /// the other mode, which uses free-text target table names, export field lists and identity
        /// mapping.
        /// </summary>
        private ConvertMode _convertMode;
        #endregion
        #region events

        /// <summary>
        /// Raised for Add, Remove and the four move actions on section rows, carrying the affected
        /// SectionConfiguration.
        /// </summary>
        public event EventHandler<SectionChangedArgs> JobSectionChanged;
        /// <summary>
        /// Raised after a cell value is written back into a row's Tag and after a row is deleted.
        /// </summary>
        public event EventHandler<EventArgs> UIChanged;
        #endregion

        #region constractor
        /// <summary>
        /// Captions come from the localized Resources and replace the designer's literal texts; the
        /// merge handler is attached here rather than in InitializeComponent.
        /// </summary>
        public TableConfigControl()
        {
            InitializeComponent();
            groupBoxTableConfig.Text = Resources.TableConfigControl_Table;
            simpleButtonAddAssign.Text = Resources.TableConfigControl_Add_Assignment;
            dropDownButtonTable.Text = Resources.TableConfigControl_Add;
            barButtonItem1.Caption = Resources.TableConfigControl_Sorting;
            barButtonItem2.Caption = Resources.TableConfigControl_Filter;
            barButtonItem3.Caption = Resources.TableConfigControl_Distinction;
            barButtonItem4.Caption = Resources.TableConfigControl_Load_target_in_Cache_before_conversion;
            barButtonItem5.Caption = Resources.TableConfigControl_Save_target_after_conversion;
            barButtonItemDelete.Caption = Resources.TableConfigControl_Delete;
            simpleButtonAddSection.Text = Resources.TableConfigControl_Add_Section;
            treeListTable.AllowMergeRowCells += treeListTable_AllowMergeRowCells;
        }

        /// <summary>
        /// Lets the Value cell of Section and Assignment rows merge with the Property cell, so
        /// these rows show one wide cell while property and field rows keep two cells.
        /// </summary>
        void treeListTable_AllowMergeRowCells(object sender, AllowMergeRowCellsEventArgs e)
        {
            if (e.CurrentColumn == treeListColumnValue)
            {
                TablePropertyValue tablePropertyValue = e.Node.Tag as TablePropertyValue;
                if (tablePropertyValue != null)
                {
                    if (tablePropertyValue.TableNodeType == TableNodeType.Section ||
                        tablePropertyValue.TableNodeType == TableNodeType.Assignment)
                    {
                        e.Merge = true;
                    }
                }
            }
        }

        /// <summary>
        /// A section row, whose Value cell is merged into Property, shows the section name in bold
        /// </summary>
        void treeListTable_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TablePropertyValue tablePropertyValue = e.Node.Tag as TablePropertyValue;
            if (tablePropertyValue != null && tablePropertyValue.TableNodeType == TableNodeType.Section)
            {
                // Painting the background and text by hand and then setting Handled replaces the
                // default drawing for section cells; the bold font is created per call and
                // disposed by the using block, and long names end in an ellipsis.
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                using (Font font = new Font(treeListTable.Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, e.CellText, font, e.Bounds, SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                e.Handled = true;
            }
        }
        #endregion
        /// <summary>
        /// Combo items are filled once the control loads, after InitializeComponent has created the
        /// repository items.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _InitRepositoryItemDataSource();
        }

        #region properties
        /// <summary>
        /// Write-only; each assignment builds a new AmeliaDatabaseDataProvider from the work item's
        /// IDataTableContainer service, and when that service is missing the previous target
        /// provider is left in place.
        /// </summary>
        public WorkItem WorkItem
        {
            set
            {
                _workItem = value;
                IDataTableContainer dataTableContainer = _workItem.Services.Get<IDataTableContainer>();
                if (dataTableContainer != null)
                {
                    _targetDataProvider = new AmeliaDatabaseDataProvider(dataTableContainer);
                }
            }
        }
        #endregion
        #region provite methods
        /// <summary>
        /// Only stores the mode; rows already shown are not rebuilt, so the new mode takes effect
        /// the next time a cell editor is chosen or opened, or Map is pressed.
        /// </summary>
        public void ChangeConvertMode(ConvertMode mode)
        {
            if (mode != _convertMode)
            {
                _convertMode = mode;

            }
        }

        /// <summary>
        /// Builds a new section with four children in a fixed order: Source (index 0), Target (1),
        /// SelectionMode (2) and Assignment (3). The Sort, Filter, Distinct and LoadCache handlers
        /// rely on this order when they place extra property rows at fixed indexes. The section row
        /// is created checked with Tag Value "True", the same text treeListTable_AfterCheckNode
        /// writes for a checked section.
        /// </summary>
        void _AddNewSection(string sectionName)
        {
            // With no job loaded there is nothing to attach a section to, so the call is ignored.
            if (_jobConfiguration == null) { return; }
            // Begin/EndUnboundLoad batch the appended rows so the tree updates once.
            treeListTable.BeginUnboundLoad();
            TreeListNode sectionNode = treeListTable.AppendNode(new object[] { sectionName }, null, CheckState.Checked);
            sectionNode.Tag = new TablePropertyValue
            {
                TableNodeType = TableNodeType.Section,
                Property = sectionName,
                Value = true.ToString(),
            };
            treeListTable.AppendNode(new object[] { "Source" }, sectionNode, new TablePropertyValue
            {
                TableNodeType = TableNodeType.Property,
                Property = "Source",
                Value = string.Empty
            });
            treeListTable.AppendNode(new object[] { "Target" }, sectionNode, new TablePropertyValue
            {
                TableNodeType = TableNodeType.Property,
                Property = "Target",
                Value = string.Empty
            });
            // SelectionMode is the only child given an initial cell value, TransferMode.Append, in
            // both the cell data and the Tag.
            treeListTable.AppendNode(new object[] { "SelectionMode", TransferMode.Append.ToString() }, sectionNode, new TablePropertyValue
            {
                TableNodeType = TableNodeType.Property,
                Property = "SelectionMode",
                Value = TransferMode.Append.ToString()
            });
            treeListTable.AppendNode(new object[] { "Assignment" }, sectionNode, new TablePropertyValue
            {
                TableNodeType = TableNodeType.Assignment,
                Property = "Assignment",
                Value = string.Empty,
            });
            sectionNode.ExpandAll();
            treeListTable.EndUnboundLoad();
            // Focus must move to the new section first, because _GetActiveSectionNode, used below
            // and by later button clicks, works from the focused row.
            treeListTable.FocusedNode = sectionNode;
            // The section is not yet registered, so this builds a fresh SectionConfiguration from
            // the new rows' Tags; adding it to the list makes later lookups return this same
            // object.
            SectionConfiguration sectionConfig = _GetCurrentSectionConfiguration(sectionNode);
            _lstSectionConfigs.Add(sectionConfig);
            if (_GetActiveSectionNode() != null)
            {
                dropDownButtonTable.Enabled = simpleButtonAddAssign.Enabled = true;
            }
            // Also sets the move editor's caption to the new section's name.
            OnJobSectionChanged(NodeChangedAction.Add, sectionConfig);
        }

        /// <summary>
        /// Rebuilds a section's rows from a stored configuration, reusing its TablePropertyValue
        /// objects as Tags so edits in the tree write straight into that configuration. Property
        /// rows are appended in the order GetAllPropertyValuesByType returns them, then the
        /// Assignment row with its Field rows beneath it.
        /// </summary>
        void _AppendSection(SectionConfiguration sectionCofiguration)
        {
            treeListTable.BeginUnboundLoad();
            // Convert.ToBoolean accepts "True"/"False" in any letter case and gives false for
            // null; any other text throws FormatException.
            CheckState checkState = Convert.ToBoolean(sectionCofiguration.Section.Value)
                                        ? CheckState.Checked
                                        : CheckState.Unchecked;
            TreeListNode sectionNode = treeListTable.AppendNode(new object[] { sectionCofiguration.Section.Property }, null, checkState);
            sectionNode.Tag = sectionCofiguration.Section;
            List<TablePropertyValue> sectionProps =
                sectionCofiguration.GetAllPropertyValuesByType(TableNodeType.Property);
            foreach (TablePropertyValue tablePropertyValue in sectionProps)
            {
                treeListTable.AppendNode(new object[] { tablePropertyValue.Property, tablePropertyValue.Value },
                                         sectionNode, tablePropertyValue);
            }
            // A configuration without an Assignment entry yields a section with no mapping rows,
            // and Add Assignment then finds no Assignment node and does nothing.
            TablePropertyValue assignTablePropertyValue = sectionCofiguration["Assignment"];
            //no assign node
            if (assignTablePropertyValue == null) { }
            else
            {
                TreeListNode assignNode = treeListTable.AppendNode(new object[] { assignTablePropertyValue.Property, assignTablePropertyValue.Value }, sectionNode,
                                                                   assignTablePropertyValue);
                List<TablePropertyValue> assignProps =
                    sectionCofiguration.GetAllPropertyValuesByType(TableNodeType.Field);
                foreach (TablePropertyValue tablePropertyValue in assignProps)
                {
                    treeListTable.AppendNode(new object[] { tablePropertyValue.Property, tablePropertyValue.Value },
                                             assignNode, tablePropertyValue);
                }
            }
            sectionNode.ExpandAll();
            treeListTable.EndUnboundLoad();
            // Focus is not moved here, so the add buttons are enabled only if some row is already
            // focused.
            if (_GetActiveSectionNode() != null)
            {
                dropDownButtonTable.Enabled = simpleButtonAddAssign.Enabled = true;
            }
            // Registered by reference so _GetCurrentSectionConfiguration returns this object
            // rather than building a new one.
            _lstSectionConfigs.Add(sectionCofiguration);
        }

        /// <summary>
        /// Adds automatic field mappings under the Assignment row of the focused section and
        /// registers each new Tag with the section configuration. A mapping whose Value, the source
        /// field, is already used by an existing Field row is skipped. For example, an existing row
        /// reading Name makes a new mapping from Name be dropped, so each source field is added at
        /// most once here.
        /// </summary>
        void _AppendAssignmentItem(string srcTableName, string targetTableName)
        {
            // Without a source table there are no fields to map.
            if (string.IsNullOrEmpty(srcTableName)) { return; }
            List<TablePropertyValue> fieldMappingList = _MappingFieldsOfTable(srcTableName, targetTableName);
            TreeListNode sectionNode = _GetSectionNode(treeListTable.FocusedNode);
            TreeListNode assignNode =
                _FindNode(sectionNode,
                          x => ((TablePropertyValue)x.Tag).TableNodeType == TableNodeType.Assignment);
            if (assignNode != null)
            {
                List<TablePropertyValue> existsFieldMapping = new List<TablePropertyValue>();
                foreach (TreeListNode node in assignNode.Nodes)
                {
                    if (node.Tag != null)
                    {
                        existsFieldMapping.Add(node.Tag as TablePropertyValue);
                    }
                }
                // Both this and sectionNode come from the focused row, so they name the same
                // section.
                SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(_GetActiveSectionNode());
                foreach (TablePropertyValue fieldMapping in fieldMappingList)
                {
                    if (!existsFieldMapping.Exists(x => x.Value == fieldMapping.Value))
                    {
                        treeListTable.AppendNode(new object[] { fieldMapping.Property, fieldMapping.Value }, assignNode,
                                                 fieldMapping);
                        if (sectionConfiguration != null)
                        {
                            // New Tags also go into SectionProps so GetCurrentJobSections returns
                            // them.
                            sectionConfiguration.SectionProps.Add(fieldMapping);
                        }
                    }
                }
                assignNode.ExpandAll();
            }

        }

        /// <summary>
        /// Builds target-to-source pairs, with Property holding the target field and Value the
        /// source field. In ByAttribute mode a source field is kept only if the target table has
        /// the same name ignoring case, and the target's spelling is used: source ID, Name, X
        /// against target id, NAME gives id←ID and NAME←Name. In the other mode each source field
        /// maps to itself except the coordinate names, so the same source gives ID←ID and
        /// Name←Name.
        /// </summary>
        List<TablePropertyValue> _MappingFieldsOfTable(string srcTableName, string targetTableName)
        {
            List<TablePropertyValue> fieldMappingList = new List<TablePropertyValue>();
            List<string> srcFieldList = _sourceDataProvider.GetTableFieldNames(srcTableName);
            if (_convertMode == ConvertMode.ByAttribute)
            {
                // Without a target provider ByAttribute mode returns an empty list.
                if (_targetDataProvider != null)
                {
                    List<string> tgtFildList = _targetDataProvider.GetTableFieldNames(targetTableName);
                    foreach (var srcField in srcFieldList)
                    {
                        // Find returns the target table's own spelling, which becomes the
                        // mapping's Property.
                        string field = tgtFildList.Find(x => string.Equals(srcField, x, StringComparison.OrdinalIgnoreCase));
                        if (field != null)
                        {
                            fieldMappingList.Add(new TablePropertyValue
                            {
                                Property = field,
                                Value = srcField,
                                TableNodeType = TableNodeType.Field
                            });
                        }
                    }
                }
            }
            else
            {
                List<string> reservedString = new List<string> { "X", "Y", "FromX", "FromY", "ToX", "ToY" };
                foreach (var srcField in srcFieldList)
                {
                    // Both sides are lower-cased, so "fromx" or "TOY" count as reserved too.
                    if (reservedString.Find(x => x.ToLower() == srcField.ToLower()) == null)
                    {
                        fieldMappingList.Add(new TablePropertyValue
                        {
                            Property = srcField,
                            Value = srcField,
                            TableNodeType = TableNodeType.Field
                        });
                    }
                }
            }

            return fieldMappingList;
        }

        #endregion
        #region Treelist Event Handlers

        /// <summary>
        /// Section rows keep a live check box; every other row's box is drawn disabled, and Handled
        /// stops the default drawing from overriding that state.
        /// </summary>
        void treeListTable_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            bool bCanCheck = _CanCheckNode(e.Node);
            if (bCanCheck) { return; }
            e.ObjectArgs.State = ObjectState.Disabled;
            e.Handled = true;
        }

        /// <summary>
        /// Only section rows can be checked, since their check state is stored as "True" or "False"
        /// in the section's Value.
        /// </summary>
        bool _CanCheckNode(TreeListNode node)
        {
            TablePropertyValue tablePropertyValue = node.Tag as TablePropertyValue;
            if (tablePropertyValue != null && tablePropertyValue.TableNodeType == TableNodeType.Section)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancels check changes on non-section rows, matching the disabled look drawn by
        /// treeListTable_CustomDrawNodeCheckBox.
        /// </summary>
        void treeListTable_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            e.CanCheck = _CanCheckNode(e.Node);
        }

        /// <summary>
        /// Adds a SaveTarget property to the focused section once; a second click finds the
        /// existing row and does nothing. Unlike the Sort, Filter, Distinct and LoadCache items, it
        /// neither repositions the row nor calls _MoveAssignNodeToBottom, so SaveTarget is appended
        /// after all existing children.
        /// </summary>
        void barButtonItemSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            var sectionNode = _GetActiveSectionNode();
            TreeListNode saveNode = _FindNode(sectionNode,
                                              x => ((TablePropertyValue)x.Tag).Property == "SaveTarget");
            if (sectionNode != null && saveNode == null)
            {
                TablePropertyValue tblPropValue = new TablePropertyValue
                {
                    TableNodeType = TableNodeType.Property,
                    Property = "SaveTarget",
                    Value = string.Empty
                };
                treeListTable.AppendNode(new object[] { "SaveTarget" }, sectionNode, tblPropValue);
                _GetCurrentSectionConfiguration(sectionNode).SectionProps.Add(tblPropValue);
            }
        }

        /// <summary>
        /// Moves the Assignment row of the focused section to the last child position, so property
        /// rows inserted at fixed indexes never end up below the mappings. For example Source,
        /// Target, SelectionMode, Assignment, Filter becomes Source, Target, SelectionMode, Filter,
        /// Assignment.
        /// </summary>
        void _MoveAssignNodeToBottom()
        {
            var sectionNode = _GetActiveSectionNode();
            TreeListNode assignNode = _FindNode(sectionNode,
                                                x => ((TablePropertyValue)x.Tag).Property == "Assignment");
            if (sectionNode != null && assignNode != null)
            {
                int nodeCount = sectionNode.Nodes.Count;
                // SetNodeIndex with Count - 1 places the row after all its siblings; when it is
                // already last nothing changes.
                treeListTable.SetNodeIndex(assignNode, nodeCount - 1);
            }
        }

        /// <summary>
        /// Adds LoadCache once per section, requesting child index 5 for it, then lets
        /// _MoveAssignNodeToBottom put Assignment back as the last child.
        /// </summary>
        void barButtonItemLoad_ItemClick(object sender, ItemClickEventArgs e)
        {
            var sectionNode = _GetActiveSectionNode();
            TreeListNode loadNode = _FindNode(sectionNode,
                                              x => ((TablePropertyValue)x.Tag).Property == "LoadCache");
            if (sectionNode != null && loadNode == null)
            {
                TablePropertyValue tblPropValue = new TablePropertyValue
                {
                    TableNodeType = TableNodeType.Property,
                    Property = "LoadCache",
                    Value = string.Empty
                };
                TreeListNode newNode = treeListTable.AppendNode(new object[] { "LoadCache" }, sectionNode, tblPropValue);
                treeListTable.SetNodeIndex(newNode, 5);
                _GetCurrentSectionConfiguration(sectionNode).SectionProps.Add(tblPropValue);
            }
            _MoveAssignNodeToBottom();
        }

        /// <summary>
        /// Adds Distinct once per section at child index 5. With Sort and Filter present, Source,
        /// Target, SelectionMode, Sort, Filter, Assignment, Distinct becomes Source, Target,
        /// SelectionMode, Sort, Filter, Distinct, Assignment.
        /// </summary>
        void barButtonItemDisctinct_ItemClick(object sender, ItemClickEventArgs e)
        {
            var sectionNode = _GetActiveSectionNode();
            TreeListNode distinctNode = _FindNode(sectionNode,
                                                  x => ((TablePropertyValue)x.Tag).Property == "Distinct");
            if (sectionNode != null && distinctNode == null)
            {
                TablePropertyValue tblPropValue = new TablePropertyValue
                {
                    TableNodeType = TableNodeType.Property,
                    Property = "Distinct",
                    Value = string.Empty
                };
                TreeListNode newNode = treeListTable.AppendNode(new object[] { "Distinct" }, sectionNode,
                                                                tblPropValue);
                treeListTable.SetNodeIndex(newNode, 5);
                SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(sectionNode);
                if (sectionConfiguration != null)
                {
                    sectionConfiguration.SectionProps.Add(tblPropValue);
                }
            }
            _MoveAssignNodeToBottom();
        }

        /// <summary>
        /// Adds Filter once per section at child index 4. With Sort present, Source, Target,
        /// SelectionMode, Sort, Assignment, Filter becomes Source, Target, SelectionMode, Sort,
        /// Filter, Assignment.
        /// </summary>
        void barButtonItemFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            var sectionNode = _GetActiveSectionNode();
            TreeListNode filterNode = _FindNode(sectionNode,
                                                x => ((TablePropertyValue)x.Tag).Property == "Filter");
            if (sectionNode != null && filterNode == null)
            {
                TablePropertyValue tblPropValue = new TablePropertyValue
                {
                    TableNodeType = TableNodeType.Property,
                    Property = "Filter",
                    Value = string.Empty
                };
                TreeListNode newNode = treeListTable.AppendNode(new object[] { "Filter" }, sectionNode, tblPropValue);
                treeListTable.SetNodeIndex(newNode, 4);
                SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(sectionNode);
                if (sectionConfiguration != null)
                {
                    sectionConfiguration.SectionProps.Add(tblPropValue);
                }
            }
            _MoveAssignNodeToBottom();
        }

        /// <summary>
        /// Adds Sort once per section at child index 3, directly after SelectionMode: Source,
        /// Target, SelectionMode, Assignment, Sort becomes Source, Target, SelectionMode, Sort,
        /// Assignment.
        /// </summary>
        void barButtonItemSort_ItemClick(object sender, ItemClickEventArgs e)
        {
            var sectionNode = _GetActiveSectionNode();
            TreeListNode sortNode = _FindNode(sectionNode,
                                              x => ((TablePropertyValue)x.Tag).Property == "Sort");
            if (sectionNode != null && sortNode == null)
            {
                TablePropertyValue tblPropValue = new TablePropertyValue
                {
                    TableNodeType = TableNodeType.Property,
                    Property = "Sort",
                    Value = string.Empty
                };
                TreeListNode newNode = treeListTable.AppendNode(new object[] { "Sort" }, sectionNode, tblPropValue);
                treeListTable.SetNodeIndex(newNode, 3);
                SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(sectionNode);
                if (sectionConfiguration != null)
                {
                    sectionConfiguration.SectionProps.Add(tblPropValue);
                }
            }
            _MoveAssignNodeToBottom();
        }

        void simpleButtonAddSection_Click(object sender, EventArgs e)
        {
            // add   Section
            int sectionNo = 0;
            // Picks the first free name among section1, section2 and so on; with Section1 and
            // section3 present the result is section2, since names are compared ignoring case.
            string sectionName;
            do
            {
                sectionNo++;
                sectionName = string.Format("section{0}", sectionNo);
            } while (_IsSectionNameExist(sectionName));
            _AddNewSection(sectionName);

        }

        /// <summary>
        /// Opens the expression editor in strict mode, the same as the target-field Expression
        /// button.
        /// </summary>
        private void simpleButtonExpression_Click(object sender, EventArgs e)
        {
            _ShowExpressionForm(true);
        }

        // 不区分大小写的通配符匹配。
        public bool _Like(string toSearch, string toFind)
        {
            // Regex.Escape turns * and ? into \* and \?, which are then replaced by .* and a
            // single dot, and the anchors force a whole-string match: "Road*" becomes ^Road.*$,
            // which matches "roads_2" but not "myRoads".
            string pattern = @"^" + Regex.Escape(toFind)
                                        .Replace(@"\*", ".*")
                                        .Replace(@"\?", ".") + "$";

            return new Regex(pattern, RegexOptions.IgnoreCase).IsMatch(toSearch);
        }

        /// <summary>
        /// Returns the source table's field names for a row whose parent is the Assignment row,
        /// taken from the Source value of the focused section's configuration; any other row, or an
        /// empty Source, gives an empty list.
        /// </summary>
        List<string> _GetSrcTableFields(TreeListNode assignmentItemNode)
        {
            var parentProp = assignmentItemNode.ParentNode.Tag as TablePropertyValue;

            if (parentProp.TableNodeType == TableNodeType.Assignment)
            {
                SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(_GetSectionNode(treeListTable.FocusedNode));
                if (sectionConfiguration != null)
                {
                    string srcTableName = sectionConfiguration["Source"].Value;
                    if (!string.IsNullOrEmpty(srcTableName))
                    {
                        return _sourceDataProvider.GetTableFieldNames(srcTableName);
                    }
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// Runs when an editor is about to open and fills list items then, so lists reflect the
        /// providers and job settings at that moment. In the Value column, a Field row picks a
        /// source field and Source picks a source table filtered by SourceMask. Target picks a
        /// table filtered by TargetMask in ByAttribute mode and takes free text otherwise, and
        /// SelectionMode picks a TransferMode. In the Property column a Field row picks a target
        /// field.
        /// </summary>
        void treeListTable_CustomNodeCellEditForEditing(object sender, GetCustomNodeCellEditEventArgs e)
        {
            TablePropertyValue tablePropertyValue = e.Node.Tag as TablePropertyValue;
            if (tablePropertyValue != null)
            {
                if (e.Column == treeListColumnValue)
                {
                    if (tablePropertyValue.TableNodeType == TableNodeType.Field)
                    {
                        // The items belong to a repository item shared by every row that uses it,
                        // so they are cleared and refilled for the current row.
                        repositoryItemComboBoxSrcField.Items.Clear();
                        repositoryItemComboBoxSrcField.Items.AddRange(_GetSrcTableFields(e.Node).ToArray());
                        e.RepositoryItem = repositoryItemComboBoxSrcField;
                    }
                    else if (tablePropertyValue.Property == "Source")
                    {
                        repositoryItemComboBoxTableNamesSource.Items.Clear();
                        // An empty or missing SourceMask means "*", so all source tables are
                        // listed.
                        var srcMask = "*";
                        var srcMaskProp = _jobConfiguration["SourceMask"];
                        if (srcMaskProp != null)
                        {
                            if (!string.IsNullOrEmpty(srcMaskProp.Value))
                            {
                                srcMask = srcMaskProp.Value;
                            }
                        }

                        // Each table name is matched with _Like, so mask "R*" keeps both "Roads"
                        // and "rivers".
                        var srcTables = _sourceDataProvider != null
                            ? _sourceDataProvider.GetAllTableNames()
                            .Where(x => _Like(x, srcMask))
                            .ToArray()
                            : null;
                        if (_sourceDataProvider != null)
                        {
                            repositoryItemComboBoxTableNamesSource.Items.AddRange(srcTables);
                        }
                        e.RepositoryItem = repositoryItemComboBoxTableNamesSource;
                    }
                    else if (tablePropertyValue.Property == "Target")
                    {
                        // Only ByAttribute mode lists existing target tables; the other mode uses
                        // a plain text editor that accepts any name.
                        if (_convertMode == ConvertMode.ByAttribute)
                        {
                            repositoryItemComboBoxTableNamesTarget.Items.Clear();
                            string targetMask = "*";
                            var targetMaskProp = _jobConfiguration["TargetMask"];
                            if (targetMaskProp != null)
                            {
                                if (!string.IsNullOrEmpty(targetMaskProp.Value))
                                {
                                    targetMask = targetMaskProp.Value;
                                }
                            }
                            var targetTables = _targetDataProvider != null
                                ? _targetDataProvider.GetAllTableNames()
                            .Where(x => _Like(x, targetMask))
                            .ToArray()
                                : null;
                            if (_targetDataProvider != null)
                            {
                                repositoryItemComboBoxTableNamesTarget.Items.AddRange(targetTables);
                            }
                            e.RepositoryItem = repositoryItemComboBoxTableNamesTarget;
                        }
                        else
                        {
                            e.RepositoryItem = repositoryItemTextEditTableTargetExport;
                        }
                    }
                    else if (tablePropertyValue.Property == "SelectionMode")
                    {
                        e.RepositoryItem = repositoryItemComboBoxSelectMode;
                    }
                }
                else if (tablePropertyValue.TableNodeType == TableNodeType.Field)
                {
                    // The Property column of a Field row holds the target field. In ByAttribute
                    // mode the list is the job variables, when Variables is "True", followed by
                    // the fields of the section's Target table; otherwise it is the job variables
                    // followed by the predefined geometry fields.
                    if (_convertMode == ConvertMode.ByAttribute)
                    {
                        repositoryItemComboBoxTargetField.Items.Clear();
                        var varProp = _jobConfiguration["Variables"];
                        if (varProp != null)
                        {
                            // true.ToString() is "True", so only a Variables value spelled exactly
                            // that way adds the job variables.
                            if (varProp.Value == true.ToString())
                            {
                                List<JobPropertyValue> jobVariables = _jobConfiguration.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyVariable);
                                jobVariables.ForEach(jobVar =>
                                {
                                    repositoryItemComboBoxTargetField.Items.Add(jobVar.Property);
                                });

                            }
                        }

                        if (_targetDataProvider != null)
                        {
                            // _GetTargetTableName reads the Target row of the focused section.
                            repositoryItemComboBoxTargetField.Items.AddRange(_targetDataProvider.GetTableFieldNames(_GetTargetTableName()));
                        }
                        e.RepositoryItem = repositoryItemComboBoxTargetField;
                    }
                    else
                    {
                        repositoryItemComboBoxTargetFieldExport.Items.Clear();
                        var varProp = _jobConfiguration["Variables"];
                        if (varProp != null)
                        {
                            if (varProp.Value == true.ToString())
                            {
                                List<JobPropertyValue> jobVariables = _jobConfiguration.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyVariable);
                                jobVariables.ForEach(jobVar =>
                                {
                                    repositoryItemComboBoxTargetFieldExport.Items.Add(jobVar.Property);
                                });

                            }
                        }
                        repositoryItemComboBoxTargetFieldExport.Items.AddRange(FunctionHelper.GetPreDefinedConstGeoFields().ToArray());
                        e.RepositoryItem = repositoryItemComboBoxTargetFieldExport;
                    }
                }

            }
        }

        /// <summary>
        /// Chooses the editors used to draw cells when no editor is open, following the choices in
        /// treeListTable_CustomNodeCellEditForEditing without filling any lists, and also gives
        /// Assignment rows the combo that carries the Map button.
        /// </summary>
        void treeListTable_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            TablePropertyValue tablePropertyValue = e.Node.Tag as TablePropertyValue;
            if (tablePropertyValue != null)
            {
                if (e.Column == treeListColumnValue)
                {
                    if (tablePropertyValue.TableNodeType == TableNodeType.Field)
                    {
                        e.RepositoryItem = repositoryItemComboBoxSrcField;
                    }
                    else if (tablePropertyValue.Property == "Source")
                    {
                        e.RepositoryItem = repositoryItemComboBoxTableNamesSource;
                    }
                    else if (tablePropertyValue.Property == "Target")
                    {
                        if (_convertMode == ConvertMode.ByAttribute)
                        {
                            e.RepositoryItem = repositoryItemComboBoxTableNamesTarget;
                        }
                        else
                        {
                            e.RepositoryItem = repositoryItemTextEditTableTargetExport;
                        }
                    }
                    else if (tablePropertyValue.Property == "SelectionMode")
                    {
                        e.RepositoryItem = repositoryItemComboBoxSelectMode;
                    }
                }
                else
                {
                    if (tablePropertyValue.TableNodeType == TableNodeType.Field)
                    {
                        if (_convertMode == ConvertMode.ByAttribute)
                        {
                            e.RepositoryItem = repositoryItemComboBoxTargetField;
                        }
                        else
                        {
                            e.RepositoryItem = repositoryItemComboBoxTargetFieldExport;
                        }

                    }
                    else if (tablePropertyValue.TableNodeType == TableNodeType.Assignment)
                    {
                        e.RepositoryItem = repositoryItemComboBoxAssignment;
                    }
                }
            }
        }

        /// <summary>
        /// Decides which cells may open an editor. The Property column is editable only on Section
        /// rows (renaming) and Field rows (target field). The Value column stays closed on Section
        /// and Assignment rows, on SelectionMode outside ByAttribute mode, and on Target when the
        /// job's TargetType is ShapeFile. _cancelShowingEditor, set by a single click on a section,
        /// blocks every editor until it is cleared.
        /// </summary>
        void treeListTable_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (_cancelShowingEditor) { e.Cancel = true; return; }

            TablePropertyValue tablePropertyValue = treeListTable.FocusedNode.Tag as TablePropertyValue;
            if (tablePropertyValue != null)
            {
                if (treeListTable.FocusedColumn == treeListColumnProperty)
                {
                    if (tablePropertyValue.TableNodeType != TableNodeType.Section && tablePropertyValue.TableNodeType != TableNodeType.Field)
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    if (tablePropertyValue.TableNodeType == TableNodeType.Section || tablePropertyValue.TableNodeType == TableNodeType.Assignment || (tablePropertyValue.Property == "SelectionMode" && _convertMode != ConvertMode.ByAttribute))
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        if (_jobConfiguration["TargetType"].Value == DataProviderType.ShapeFile.ToString() && tablePropertyValue.Property == "Target")
                        {
                            e.Cancel = true;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Adds an empty Field row under the focused section's Assignment row, focuses it so its
        /// target and source can be chosen next, and registers its Tag with the section
        /// configuration.
        /// </summary>
        void simpleButtonAddAssign_Click(object sender, EventArgs e)
        {
            var sectionNode = _GetActiveSectionNode();
            if (sectionNode != null)
            {
                TreeListNode assignNode = _FindNode(sectionNode,
                                                    x => ((TablePropertyValue)x.Tag).TableNodeType == TableNodeType.Assignment);
                if (assignNode != null)
                {
                    TablePropertyValue tblPropValue = new TablePropertyValue
                    {
                        TableNodeType = TableNodeType.Field,
                        Property = string.Empty,
                        Value = string.Empty
                    };
                    TreeListNode newNode = treeListTable.AppendNode(new object[] { string.Empty }, assignNode, tblPropValue);
                    treeListTable.FocusedNode = newNode;
                    assignNode.ExpandAll();
                    SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(sectionNode);
                    if (sectionConfiguration != null)
                    {
                        sectionConfiguration.SectionProps.Add(tblPropValue);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the focused row among its siblings: Field rows within their Assignment row and
        /// Section rows among the root rows, while other rows are ignored. The button Tags "Up",
        /// "Top", "Down" and "Bottom" are set in the designer. Only section moves raise
        /// JobSectionChanged, and a move that would not change the index returns early without
        /// raising it.
        /// </summary>
        void buttonEditMove_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            TreeListNode activeNode = treeListTable.FocusedNode;
            if (activeNode == null)
            {
                return;
            }
            var tablePropertyValue = treeListTable.FocusedNode.Tag as TablePropertyValue;
            if (tablePropertyValue != null)
            {
                if (tablePropertyValue.TableNodeType == TableNodeType.Field || tablePropertyValue.TableNodeType == TableNodeType.Section)
                {
                    string clickedButton = e.Button.Tag as string;
                    switch (clickedButton)
                    {
                        case "Top":
                            if (treeListTable.GetNodeIndex(activeNode) <= 0) { return; }
                            treeListTable.SetNodeIndex(activeNode, 0);
                            if (tablePropertyValue.TableNodeType != TableNodeType.Field)
                            {
                                // The moved section is still focused, so _GetActiveSectionNode
                                // returns it for the event.
                                OnJobSectionChanged(NodeChangedAction.MoveTop, _GetCurrentSectionConfiguration(_GetActiveSectionNode()));
                            }
                            else { return; }
                            break;
                        case "Bottom":
                            // For root rows the sibling count is the tree's top-level count; with
                            // three sections and the second focused, Bottom moves it to index 2
                            // and raises MoveBottom.
                            int count = activeNode.ParentNode == null
                                            ? treeListTable.Nodes.Count
                                            : activeNode.ParentNode.Nodes.Count;
                            if (treeListTable.GetNodeIndex(activeNode) >= count - 1) { return; }
                            treeListTable.SetNodeIndex(activeNode, count - 1);
                            if (tablePropertyValue.TableNodeType != TableNodeType.Field)
                            {
                                OnJobSectionChanged(NodeChangedAction.MoveBottom, _GetCurrentSectionConfiguration(_GetActiveSectionNode()));
                            }
                            else { return; }
                            break;
                        case "Up":
                            int pos = treeListTable.GetNodeIndex(activeNode);
                            if (pos <= 0) { return; }
                            treeListTable.SetNodeIndex(activeNode, pos - 1);
                            if (tablePropertyValue.TableNodeType != TableNodeType.Field)
                            {
                                OnJobSectionChanged(NodeChangedAction.MoveUp, _GetCurrentSectionConfiguration(_GetActiveSectionNode()));
                            }
                            else { return; }
                            break;
                        case "Down":
                            // With three sections and index 1 focused, Down moves it to 2; Down on
                            // the last sibling leaves it in place and raises nothing.
                            int position = treeListTable.GetNodeIndex(activeNode);
                            int siblingCount = activeNode.ParentNode == null
                                            ? treeListTable.Nodes.Count
                                            : activeNode.ParentNode.Nodes.Count;
                            if (position < siblingCount - 1)
                            {
                                treeListTable.SetNodeIndex(activeNode, position + 1);
                                if (tablePropertyValue.TableNodeType != TableNodeType.Field)
                                {
                                    OnJobSectionChanged(NodeChangedAction.MoveDown, _GetCurrentSectionConfiguration(_GetActiveSectionNode()));
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the edited cell back into the focused row's Tag, with the Property column setting
        /// Property and the Value column setting Value. Because the Tag is also held in the section
        /// configuration, this is what keeps the edit.
        /// </summary>
        void treeListTable_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            TreeListNode activeNode = treeListTable.FocusedNode;
            if (activeNode != null)
            {
                var tablePropertyValue = activeNode.Tag as TablePropertyValue;
                if (tablePropertyValue != null)
                {
                    // The value is read from the drawn cell of the focused row and column rather
                    // than from the event arguments.
                    RowInfo ri = treeListTable.ViewInfo.RowsInfo[treeListTable.FocusedNode];
                    CellInfo ci = ri[treeListTable.FocusedColumn];
                    if (treeListTable.FocusedColumn == treeListColumnProperty)
                    {
                        tablePropertyValue.Property = ci.Value.ToString();
                        if (tablePropertyValue.TableNodeType == TableNodeType.Section)
                        {
                            // A renamed section also renames the move editor's caption and
                            // tooltip.
                            buttonEditMove.ToolTip = buttonEditMove.Text = tablePropertyValue.Property;
                        }
                    }
                    else if (treeListTable.FocusedColumn == treeListColumnValue)
                    {
                        tablePropertyValue.Value = ci.Value.ToString();
                    }
                }
                if (UIChanged != null)
                {
                    UIChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Stores the section check state as "True" or "False" in the section's Value; only
        /// Unchecked counts as off. _AppendSection turns the text back into a check state.
        /// </summary>
        void treeListTable_AfterCheckNode(object sender, NodeEventArgs e)
        {
            var tablePropertyValue = e.Node.Tag as TablePropertyValue;
            if (tablePropertyValue != null)
            {
                var bEnable = !(e.Node.CheckState == CheckState.Unchecked);
                tablePropertyValue.Value = bEnable.ToString();
            }
        }

        /// <summary>
        /// Right-click opens the row menu, and hitting a cell focuses that row first so Delete acts
        /// on it. Delete is enabled for sections, field mappings and the five optional properties,
        /// not for the Source, Target, SelectionMode and Assignment rows. Copy follows _IsCopyValid
        /// and Paste is always enabled. Over empty space the menu still opens with the enabled
        /// states left from the previous time.
        /// </summary>
        void treeListTable_MouseUp(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hi = treeListTable.CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                if (hi.Node != null)
                {
                    if (hi.HitInfoType == HitInfoType.Cell)
                    {
                        treeListTable.SetFocusedNode(hi.Node);
                    }

                    var tablePropertyValue = hi.Node.Tag as TablePropertyValue;
                    if (tablePropertyValue != null)
                    {
                        if (tablePropertyValue.TableNodeType == TableNodeType.Section || tablePropertyValue.TableNodeType == TableNodeType.Field
                            || _IsRemovableSectionProperty(tablePropertyValue))
                        {
                            barButtonItemDelete.Enabled = true;
                        }
                        else
                        {
                            barButtonItemDelete.Enabled = false;
                        }
                    }
                    else
                    {
                        barButtonItemDelete.Enabled = false;
                    }

                    string msg;
                    barButtonItemCopy.Enabled = tablePropertyValue != null && _IsCopyValid(out msg);
                    barButtonItemPaste.Enabled = true;
                }
                popupMenuTable.ShowPopup(MousePosition);
            }


        }

        /// <summary>
        /// Removes the focused row and updates the configuration; the tree removes the row's
        /// children with it. The section is looked up before the removal, because removal changes
        /// the focused row. Removing a section raises JobSectionChanged with its configuration;
        /// removing any other row takes its Tag out of the section's SectionProps.
        /// </summary>
        void barButtonItemDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (treeListTable.FocusedNode == null)
            {
                return;
            }
            var focusedTableData = treeListTable.FocusedNode.Tag as TablePropertyValue;
            if (focusedTableData != null)
            {
                var sectionNode = _GetActiveSectionNode();
                treeListTable.Nodes.Remove(treeListTable.FocusedNode);
                if (focusedTableData.TableNodeType == TableNodeType.Section)
                {
                    // When focus reaches no section after the removal, the add buttons are
                    // disabled.
                    if (_GetActiveSectionNode() == null)
                    {
                        simpleButtonAddAssign.Enabled = dropDownButtonTable.Enabled = false;
                    }
                    // Found by reference between each configuration's Section and the removed
                    // row's Tag.
                    var sectionCofiguration = _lstSectionConfigs.Find(x => x.Section == focusedTableData);
                    OnJobSectionChanged(NodeChangedAction.Remove, sectionCofiguration);
                }
                else
                {
                    var sectionCofiguration = _GetCurrentSectionConfiguration(sectionNode);
                    if (sectionCofiguration != null)
                    {
                        sectionCofiguration.SectionProps.Remove(focusedTableData);
                    }
                }
                if (UIChanged != null)
                {
                    UIChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Map rebuilds the section's mappings: the Field rows' Tags are taken out of the
        /// configuration, the rows are cleared, and _AppendAssignmentItem maps Source to Target
        /// again, replacing manual mappings and expressions. Because treeListTable_ShowingEditor
        /// always cancels the editor on Assignment rows, this handler is reached through
        /// treeListTable_Click rather than from an open editor.
        /// </summary>
        private void repositoryItemComboBoxAssignment_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Tag != null && e.Button.Tag.Equals("Map"))
            {
                treeListTable.BeginUnboundLoad();
                var sectionNode = _GetActiveSectionNode();
                TreeListNode assignNode = _FindNode(sectionNode,
                                                    x => ((TablePropertyValue)x.Tag).TableNodeType == TableNodeType.Assignment);
                SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(sectionNode);
                if (sectionConfiguration != null && assignNode != null)
                {
                    foreach (TreeListNode node in assignNode.Nodes)
                    {
                        // Tags are removed before the rows are cleared, otherwise the
                        // configuration would keep mappings that are no longer shown.
                        sectionConfiguration.SectionProps.Remove(node.Tag as TablePropertyValue);
                    }
                    assignNode.Nodes.Clear();
                    string srcTableName = sectionConfiguration["Source"].Value;
                    string targetTableName = sectionConfiguration["Target"].Value;
                    _AppendAssignmentItem(srcTableName, targetTableName);
                }
                treeListTable.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Expression button of the ByAttribute target-field combo; strict mode needs the target
        /// field to be set first.
        /// </summary>
        private void repositoryItemComboBoxTargetField_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Tag != null && e.Button.Tag.Equals("Expression"))
            {
                _ShowExpressionForm(true);
            }
        }

        /// <summary>
        /// Choosing a plain source field replaces any expression, so the row is no longer marked as
        /// one.
        /// </summary>
        private void repositoryItemComboBoxSrcField_SelectedValueChanged(object sender, EventArgs e)
        {
            TreeListNode activeNode = treeListTable.FocusedNode;
            var tablePropertyValue = activeNode.Tag as TablePropertyValue;
            if (tablePropertyValue != null)
            {
                tablePropertyValue.IsExpression = false;
            }
        }

        /// <summary>
        /// Expression button of the export target-field combo; it passes strictReturnType false and
        /// so skips the empty-target check.
        /// </summary>
        private void repositoryItemComboBoxTargetFieldExport_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Tag != null && e.Button.Tag.Equals("Expression"))
            {
                _ShowExpressionForm(false);
            }
        }

        /// <summary>
        /// Removing the handler first keeps at most one subscription when the same editor instance
        /// is shown again, so Ctrl+C and Ctrl+V also work while a cell is being edited.
        /// </summary>
        private void treeListTable_ShownEditor(object sender, EventArgs e)
        {
            treeListTable.ActiveEditor.KeyDown -= treeListTable_KeyDown;
            treeListTable.ActiveEditor.KeyDown += treeListTable_KeyDown;
        }

        #endregion

        #region methods

        /// <summary>
        /// Checks only top-level Section rows, comparing names ignoring case.
        /// </summary>
        bool _IsSectionNameExist(string sectionName)
        {
            foreach (TreeListNode node in treeListTable.Nodes)
            {
                TablePropertyValue section = node.Tag as TablePropertyValue;
                if (section != null && section.TableNodeType == TableNodeType.Section)
                {
                    if (sectionName.Equals(section.Property, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        void _ClearRepositoryItem()
        {
            repositoryItemComboBoxBoolean.Items.Clear();
            repositoryItemComboBoxSelectMode.Items.Clear();
        }

        void _InitRepositoryItemDataSource()
        {
            // The Boolean combo holds the bool values themselves, and the SelectionMode combo
            // holds every TransferMode value.
            repositoryItemComboBoxBoolean.Items.AddRange(new object[] { true, false });
            repositoryItemComboBoxSelectMode.Items.AddRange(Enum.GetValues(typeof(TransferMode)));
        }

        /// <summary>
        /// Searches below parentNode, testing each child in order; the first match stops the loop,
        /// and a non-matching child's subtree is searched recursively. A null parent returns null,
        /// so callers can pass _GetActiveSectionNode without checking it. The predicates cast Tag
        /// directly to TablePropertyValue, so the rows they visit need such a Tag.
        /// </summary>
        TreeListNode _FindNode(TreeListNode parentNode, Predicate<TreeListNode> predicate)
        {
            TreeListNode targetNode = null;
            if (parentNode != null)
            {
                foreach (TreeListNode node in parentNode.Nodes)
                {
                    if (predicate(node))
                    {
                        targetNode = node;
                        break;
                    }
                    targetNode = _FindNode(node, predicate);
                }
            }
            return targetNode;
        }

        /// <summary>
        /// The section that owns the focused row, or null when nothing is focused.
        /// </summary>
        TreeListNode _GetActiveSectionNode()
        {
            return _GetSectionNode(treeListTable.FocusedNode);
        }

        /// <summary>
        /// Climbs to the root ancestor, which is a section row because sections are the only rows
        /// this control appends without a parent.
        /// </summary>
        TreeListNode _GetSectionNode(TreeListNode treeNode)
        {
            TreeListNode searchNode = treeNode;
            if (searchNode != null)
            {
                while (searchNode.ParentNode != null)
                {
                    searchNode = searchNode.ParentNode;
                }
            }
            return searchNode;
        }

        /// <summary>
        /// get section configuration, if it is not exists in section configuration list, will create it (section node should exists in treelist)
        /// </summary>
        /// <param name="sectionNode"></param>
        /// <returns></returns>
        SectionConfiguration _GetCurrentSectionConfiguration(TreeListNode sectionNode)
        {
            // The lookup compares references between each stored Section and the row's Tag.
            SectionConfiguration sectionConfiguration = _lstSectionConfigs.Find(x => x.Section == sectionNode.Tag as TablePropertyValue);
            // A configuration built here is not added to _lstSectionConfigs. It holds every direct
            // child's Tag, including the Assignment Tag, followed by the Field Tags under
            // Assignment.
            if (sectionConfiguration == null && sectionNode != null && sectionNode.Tag is TablePropertyValue)
            {
                TablePropertyValue section = sectionNode.Tag as TablePropertyValue;
                sectionConfiguration = new SectionConfiguration { Section = section };
                foreach (TreeListNode node in sectionNode.Nodes)
                {
                    var tablePropertyValue = node.Tag as TablePropertyValue;
                    sectionConfiguration.SectionProps.Add(tablePropertyValue);
                }
                var assignNode = _FindNode(sectionNode,
                                          x => ((TablePropertyValue)x.Tag).TableNodeType == TableNodeType.Assignment);
                if (assignNode != null)
                {
                    foreach (TreeListNode node in assignNode.Nodes)
                    {
                        var tablePropertyValue = node.Tag as TablePropertyValue;
                        sectionConfiguration.SectionProps.Add(tablePropertyValue);
                    }
                }
            }
            return sectionConfiguration;
        }

        /// <summary>
        /// Opens the expression editor for the focused Field row. It receives the source fields
        /// with their DbTypes and, when Variables is "True", the job variables typed from their
        /// Value text. The return type is a variable's type when the target field names one,
        /// otherwise the target table's field type. On OK the expression becomes the row's Value
        /// and IsExpression is set.
        /// </summary>
        void _ShowExpressionForm(bool strictReturnType)
        {
            TreeListNode activeNode = treeListTable.FocusedNode;
            if (activeNode != null)
            {
                var tablePropertyValue = activeNode.Tag as TablePropertyValue;
                if (tablePropertyValue != null)
                {
                    // Non-field rows have no mapping to edit, so the editor is not opened.
                    if (tablePropertyValue.TableNodeType != TableNodeType.Field) { return; }
                }
                if (tablePropertyValue != null)
                {
                    // Strict mode needs a target field to know the expected return type.
                    if (strictReturnType && string.IsNullOrEmpty(tablePropertyValue.Property))
                    {
                        MessageBox.Show(Resources.TableConfigControl_Assignment_target_column_can_not_be_empty);
                        return;
                    }
                }
                Dictionary<string, DbType> srcFieldList = new Dictionary<string, DbType>();
                var srcTableName = _GetSrcTableName();
                if (_sourceDataProvider != null)
                {
                    if (!string.IsNullOrEmpty(srcTableName))
                    {
                        Dictionary<string, DbType> jobVariableList = new Dictionary<string, DbType>();
                        // Each source field's DbType comes from the source provider for the
                        // section's Source table.
                        foreach (var fldName in _sourceDataProvider.GetTableFieldNames(srcTableName))
                        {
                            DbType fldType = _sourceDataProvider.GetFieldDataType(srcTableName, fldName);
                            srcFieldList.Add(fldName, fldType);
                        }
                        var varProp = _jobConfiguration["Variables"];
                        if (varProp != null && varProp.Value == "True")
                        {
                            List<JobPropertyValue> jobVariables = _jobConfiguration.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyVariable);
                            foreach (var jobVar in jobVariables)
                            {
                                // Only the value texts double, string, int and bool are
                                // recognised; a variable with any other type text is left out.
                                switch (jobVar.Value)
                                {
                                    case "double":
                                        jobVariableList.Add(jobVar.Property, DbType.Double);
                                        break;
                                    case "string":
                                        jobVariableList.Add(jobVar.Property, DbType.String);
                                        break;
                                    case "int":
                                        jobVariableList.Add(jobVar.Property, DbType.Int32);
                                        break;
                                    case "bool":
                                        jobVariableList.Add(jobVar.Property, DbType.Boolean);
                                        break;
                                }
                            }
                        }

                        // A variable is added only when no source field has the same name, so a
                        // source field wins a name clash.
                        foreach (KeyValuePair<string, DbType> kvp in jobVariableList)
                        {
                            if (!srcFieldList.ContainsKey(kvp.Key))
                            {
                                srcFieldList.Add(kvp.Key, kvp.Value);
                            }
                        }
                        var fieldMappingProp = treeListTable.FocusedNode.Tag as TablePropertyValue;

                        // String is used if the focused row has no TablePropertyValue Tag.
                        DbType targetFieldType = DbType.String;
                        if (fieldMappingProp != null)
                        {
                            if (jobVariableList.ContainsKey(fieldMappingProp.Property))
                            {
                                targetFieldType = jobVariableList[fieldMappingProp.Property];
                            }
                            else
                            {
                                targetFieldType = _GetTargetDataType(fieldMappingProp.Property);
                            }
                            ExpressionEditorForm form = new ExpressionEditorForm();
                            form.Initialize(fieldMappingProp.Value, fieldMappingProp.Property, srcFieldList,
                                            targetFieldType, strictReturnType, null);
                            // Cancelling the dialog leaves the row unchanged.
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                fieldMappingProp.Value = form.Expression;
                                fieldMappingProp.IsExpression = true;
                                // The unbound cell data and the Tag are stored separately, so both
                                // are updated.
                                activeNode.SetValue(treeListColumnValue, form.Expression);
                            }
                            // A form shown with ShowDialog is not disposed when it closes, so it
                            // is disposed here.
                            form.Dispose();
                        }
                    }
                    else
                    {
                        MessageBox.Show(Resources.TableConfigControl_Section_source_can_not_be_empty);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(Resources.TableConfigControl_Please_select_a_valid_job_source_file);
                }
            }
        }

        /// <summary>
        /// Returns the Value of the Property row named Source in the focused section.
        /// </summary>
        string _GetSrcTableName()
        {
            TreeListNode sourceNode = _FindNode(_GetActiveSectionNode(), delegate(TreeListNode x)
            {
                var prop = x.Tag as TablePropertyValue;
                return prop.TableNodeType == TableNodeType.Property && prop.Property == "Source";
            });
            return ((TablePropertyValue)sourceNode.Tag).Value;
        }

        DbType _GetSrcDataType(string targetField)
        {
            TreeListNode sourceNode = _FindNode(_GetActiveSectionNode(), delegate(TreeListNode x)
            {
                var prop = x.Tag as TablePropertyValue;
                return prop.TableNodeType == TableNodeType.Property && prop.Property == "Source";
            });
            var tablePropertyValue = treeListTable.FocusedNode.Tag as TablePropertyValue;

            return _targetDataProvider.GetFieldDataType(((TablePropertyValue)sourceNode.Tag).Value,
                                                        tablePropertyValue.Property);
        }

        /// <summary>
        /// Returns the Value of the Property row named Target in the focused section.
        /// </summary>
        string _GetTargetTableName()
        {
            TreeListNode targetNode = _FindNode(_GetActiveSectionNode(), delegate(TreeListNode x)
            {
                var prop = x.Tag as TablePropertyValue;
                return prop.TableNodeType == TableNodeType.Property && prop.Property == "Target";
            });
            return ((TablePropertyValue)targetNode.Tag).Value;
        }

        /// <summary>
        /// Looks up, through the target provider, the type of the focused row's target field (its
        /// Property) in the section's Target table.
        /// </summary>
        DbType _GetTargetDataType(string targetField)
        {
            string targetTableName = _GetTargetTableName();
            var tablePropertyValue = treeListTable.FocusedNode.Tag as TablePropertyValue;

            return _targetDataProvider.GetFieldDataType(targetTableName, tablePropertyValue.Property);
        }

        /// <summary>
        /// The five optional properties created by the Add menu items; besides sections and fields,
        /// only these may be deleted.
        /// </summary>
        bool _IsRemovableSectionProperty(TablePropertyValue tag)
        {
            if (tag.TableNodeType == TableNodeType.Property)
            {
                if (tag.Property == "Sort" || tag.Property == "Filter" || tag.Property == "Distinct"
                    || tag.Property == "LoadCache" || tag.Property == "SaveTarget")
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Replaces the rows with the given sections, appending each through _AppendSection, which
        /// also registers its configuration in _lstSectionConfigs; null leaves the tree empty.
        /// </summary>
        public void SetJobSections(List<SectionConfiguration> secConfigurations)
        {
            treeListTable.ClearNodes();
            if (secConfigurations != null)
            {
                foreach (var secConfig in secConfigurations)
                {
                    _AppendSection(secConfig);
                }
            }
        }

        /// <summary>
        /// Returns one configuration per top-level row in display order, so moves made with the
        /// move editor show in the order. Each is the registered configuration or, when none is
        /// registered, one built from the rows.
        /// </summary>
        public List<SectionConfiguration> GetCurrentJobSections()
        {
            var sectionConfigList = new List<SectionConfiguration>();
            foreach (TreeListNode node in treeListTable.Nodes)
            {
                SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(node);
                if (sectionConfiguration != null)
                {
                    sectionConfigList.Add(sectionConfiguration);
                }
            }
            return sectionConfigList;
        }

        /// <summary>
        /// Only stores the provider; editor lists read from it the next time they open.
        /// </summary>
        public void SetSourceDataProvider(IImportUIDataProvider srcProvider)
        {
            _sourceDataProvider = srcProvider;
        }

        /// <summary>
        /// Null clears the rows and the configuration list and disables the add buttons; otherwise
        /// Add Section is enabled, and the other two add buttons follow whether a section is
        /// focused.
        /// </summary>
        public void SetJobConfiguration(JobConfiguration jobConfig)
        {
            _jobConfiguration = jobConfig;
            if (_jobConfiguration == null)
            {
                treeListTable.ClearNodes();
                _lstSectionConfigs.Clear();
            }
            var isNull = _jobConfiguration == null;
            var sectionNode = _GetActiveSectionNode();
            simpleButtonAddSection.Enabled = !isNull;
            dropDownButtonTable.Enabled = !isNull && sectionNode != null;
            simpleButtonAddAssign.Enabled = !isNull && sectionNode != null;
        }

        /// <summary>
        /// Retitles the move editor with the section's name before notifying listeners, so a
        /// configuration is required.
        /// </summary>
        protected void OnJobSectionChanged(NodeChangedAction action, SectionConfiguration section)
        {
            buttonEditMove.ToolTip = buttonEditMove.Text = section.Section.Property;
            if (JobSectionChanged != null)
            {
                SectionChangedArgs args = new SectionChangedArgs(action, section);
                JobSectionChanged(this, args);
            }
        }

        /// <summary>
        /// Same as loading no job: the tree and configuration list are emptied and the add buttons
        /// disabled.
        /// </summary>
        public void Clear()
        {
            SetJobConfiguration(null);
        }

        #endregion

        //  Copy&Paste
        #region Copy&Paste
        bool _IsMapButtonClick(out EditorButtonObjectInfoArgs args)
        {
            // Detects a click on the Map button drawn in an Assignment row. The focused cell's
            // view info finds the editor button under the mouse, and any button other than the
            // combo drop-down counts. With no row info for the focused row the answer is false.
            args = null;
            RowInfo ri = treeListTable.ViewInfo.RowsInfo[treeListTable.FocusedNode];
            if (ri == null) { return false; }
            CellInfo ci = ri[treeListTable.FocusedColumn];
            if (ci != null && ci.Item == repositoryItemComboBoxAssignment)
            {
                ButtonEditViewInfo vi = (ci.EditorViewInfo as ButtonEditViewInfo);
                Point p = MousePosition;
                Point pt = treeListTable.PointToClient(p);
                if (vi != null)
                {
                    args = vi.ButtonInfoByPoint(pt);
                }
                if (args != null)
                {
                    if (args.Button.Kind != ButtonPredefines.Combo)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A click on the Map button runs the mapping directly. Otherwise a first click on a cell
        /// only remembers it, and a second click on the same cell opens the editor for non-section
        /// rows. Clicking a section sets _cancelShowingEditor so a single click never starts
        /// renaming it, and clicking any other row clears it.
        /// </summary>
        void treeListTable_Click(object sender, EventArgs e)
        {
            TreeListHitInfo hi = treeListTable.CalcHitInfo(treeListTable.PointToClient(Control.MousePosition));
            if (hi.HitInfoType == HitInfoType.Cell)
            {
                if (hi.Node != null)
                {
                    EditorButtonObjectInfoArgs args;
                    if (_IsMapButtonClick(out args))
                    {
                        this.repositoryItemComboBoxAssignment_ButtonClick(this, new ButtonPressedEventArgs(args.Button));
                        return;
                    }

                    var tablePropertyValue = hi.Node.Tag as TablePropertyValue;
                    if (tablePropertyValue != null && tablePropertyValue.TableNodeType == TableNodeType.Section)
                    {
                        _cancelShowingEditor = true;
                    }
                    else
                    {
                        _cancelShowingEditor = false;
                    }
                    if (_clickedColumn == hi.Column && _clickedNode == hi.Node)
                    {
                        if (tablePropertyValue != null && tablePropertyValue.TableNodeType != TableNodeType.Section)
                        {
                            treeListTable.ShowEditor();
                        }
                    }
                    else
                    {
                        _clickedColumn = hi.Column;
                        _clickedNode = hi.Node;
                    }
                }
            }
        }

        /// <summary>
        /// Double-click is how a section is renamed: it lifts the block set by the click and opens
        /// the editor, which treeListTable_ShowingEditor allows in the Property column for
        /// sections.
        /// </summary>
        void treeListTable_DoubleClick(object sender, EventArgs e)
        {
            TreeListHitInfo hi = treeListTable.CalcHitInfo(treeListTable.PointToClient(Control.MousePosition));
            if (hi.HitInfoType == HitInfoType.Cell && hi.Node != null)
            {
                var tablePropertyValue = hi.Node.Tag as TablePropertyValue;
                if (tablePropertyValue != null && tablePropertyValue.TableNodeType == TableNodeType.Section)
                {
                    _cancelShowingEditor = false;
                    treeListTable.ShowEditor();
                }
            }
        }

        /// <summary>
        /// Set by treeListTable_Click on section rows and cleared on other rows or by a
        /// double-click; checked first in treeListTable_ShowingEditor.
        /// </summary>
        bool _cancelShowingEditor;
        /// <summary>
        /// The last clicked row and column, compared with the next click to detect a second click
        /// on the same cell.
        /// </summary>
        private TreeListNode _clickedNode;
        private TreeListColumn _clickedColumn;

        void treeListTable_HiddenEditor(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Modifiers must equal Control alone, so Ctrl+Shift+C does nothing. Failures show a
        /// warning with the exception message instead of propagating out of the key handler.
        /// </summary>
        void treeListTable_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Modifiers == Keys.Control)
                {
                    switch (e.KeyCode)
                    {
                        case Keys.C:
                            {
                                CopyToClipboard();
                                break;
                            }
                        case Keys.V:
                            {
                                PasteClipboardValue();
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.AdvancedImportForm_CopyPaste_Failed + ex.Message, Resources.AdvancedImportForm_CopyPaste, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Copy rules: no Section row may be selected, all selected rows must belong to one
        /// section, and selecting any Field row requires the Assignment row too. msg gets the
        /// resource text for the first rule broken. Two Field rows alone fail with the Assignment
        /// message, Assignment plus its fields passes, and an empty selection passes.
        /// </summary>
        bool _IsCopyValid(out string msg)
        {
            msg = null;
            var multiSeletion = treeListTable.Selection;
            List<TreeListNode> selectedNodeList = new List<TreeListNode>();
            foreach (TreeListNode node in multiSeletion)
            {
                selectedNodeList.Add(node);
            }
            if (selectedNodeList.Find(x => ((TablePropertyValue)x.Tag).TableNodeType == TableNodeType.Section) != null)
            {
                msg = Resources.TableCopy_Cannot_SelectSectionNode;
                return false;
            }
            else
            {
                //sections of the each selected nodes cannot be different
                if (selectedNodeList.Count > 0)
                {
                    // Every selected row is compared with the first one's section by reference.
                    TreeListNode parentNode = _GetSectionNode(selectedNodeList[0]);
                    for (int i = 1; i < selectedNodeList.Count; i++)
                    {
                        if (_GetSectionNode(selectedNodeList[i]) != parentNode)
                        {
                            msg = Resources.TableCopy_Only_Copy_OneSection;
                            return false;
                        }
                    }
                }
                if (selectedNodeList.Find(x => ((TablePropertyValue)x.Tag).TableNodeType == TableNodeType.Field) != null)
                {
                    if (selectedNodeList.Find(x => ((TablePropertyValue)x.Tag).TableNodeType == TableNodeType.Assignment) == null)
                    {
                        msg = Resources.TableCopy_MustSelectAssignmentNode;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the first two non-empty parts of a tab-split line and pads with empty strings:
        /// "Sort", "", "Name" gives Sort and Name, while "Source" alone gives Source and "".
        /// </summary>
        string[] _GetPropValue(string[] splitedArray)
        {
            List<string> valueList = new List<string>();
            for (int i = 0; i < splitedArray.Length; i++)
            {
                if (!string.IsNullOrEmpty(splitedArray[i]))
                {
                    valueList.Add(splitedArray[i]);
                }
            }
            if (valueList.Count == 0)
            {
                return new string[] { "", "" };
            }
            else if (valueList.Count == 1)
            {
                return new string[] { valueList[0], "" };
            }
            else
            {
                return new string[] { valueList[0], valueList[1] };
            }
        }

        /// <summary>
        /// Applies clipboard text to the focused section. Lines are split on CRLF, and a line not
        /// starting with a tab is read as Property and Value and updates the child row with that
        /// Property. After an Assignment line, the following tab-indented lines are mappings
        /// (target, source) that update the Field row with that target or add a new one. Unmatched
        /// Sort, Distinct or Filter lines add that property, and other unmatched names are ignored.
        /// </summary>
        void PasteClipboardValue()
        {
            var dataObj = Clipboard.GetDataObject();
            if (dataObj != null)
            {
                if (dataObj.GetDataPresent(DataFormats.Text))
                {
                    var clipboardText = dataObj.GetData(DataFormats.Text).ToString();
                    TreeListNode sectionNode = _GetSectionNode(treeListTable.FocusedNode);
                    string[] lines = clipboardText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    if (lines.Length > 0 && sectionNode != null)
                    {
                        for (int i = 0; i < lines.Length; i++)
                        {
                            // The outer loop skips indented lines whether or not an Assignment
                            // line came before them; only the inner loop reads them.
                            if (!string.IsNullOrEmpty(lines[i]) && !lines[i].StartsWith("\t"))
                            {
                                var propValue = _GetPropValue(lines[i].Split('\t'));
                                // Only direct children of the section are matched, by exact
                                // Property text.
                                TreeListNode propNode = sectionNode.Nodes.ToList().Find(x => ((TablePropertyValue)x.Tag).Property == propValue[0]);
                                if (propNode != null)
                                {
                                    // The cell data and the Tag are stored separately, so both
                                    // receive the pasted value.
                                    propNode.SetValue(treeListColumnValue, propValue[1]);
                                    ((TablePropertyValue)propNode.Tag).Value = propValue[1];
                                    if (((TablePropertyValue)propNode.Tag).Property == "Assignment")
                                    {
                                        for (int j = i + 1; j < lines.Length; j++)
                                        {
                                            var fieldLine = lines[j];
                                            // The first unindented line ends the mapping block;
                                            // the outer loop handles it in turn.
                                            if (!fieldLine.StartsWith("\t")) { break; }

                                            // Leading tabs and surrounding spaces are removed
                                            // before splitting, so "\t\tid\tID" gives id and ID.
                                            // Lines with fewer than two parts or an empty target
                                            // are ignored.
                                            var fieldPropValue = fieldLine.TrimStart('\t').Trim(' ').Split('\t');
                                            TreeListNode fieldNode = propNode.Nodes.ToList().Find(x => ((TablePropertyValue)x.Tag).Property == fieldPropValue[0]);
                                            if (fieldPropValue.Length > 1 && !string.IsNullOrEmpty(fieldPropValue[0]))
                                            {
                                                if (fieldNode != null)
                                                {
                                                    ((TablePropertyValue)fieldNode.Tag).Value = fieldPropValue[1];
                                                    fieldNode.SetValue(treeListColumnValue, fieldPropValue[1]);
                                                }
                                                else
                                                {
                                                    TablePropertyValue fieldMappingProp = new TablePropertyValue
                                                    {
                                                        TableNodeType = TableNodeType.Field,
                                                        Property = fieldPropValue[0],
                                                        Value = fieldPropValue[1]
                                                    };
                                                    // A target not yet mapped becomes a new Field row,
                                                    // focused and registered with the section
                                                    // configuration.
                                                    TreeListNode newNode = treeListTable.AppendNode(new object[] { fieldPropValue[0], fieldPropValue[1] }, propNode, fieldMappingProp);
                                                    treeListTable.FocusedNode = newNode;
                                                    propNode.ExpandAll();
                                                    SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(sectionNode);
                                                    if (sectionConfiguration != null)
                                                    {
                                                        sectionConfiguration.SectionProps.Add(fieldMappingProp);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (propValue[0] == "Sort" || propValue[0] == "Distinct" || propValue[0] == "Filter")
                                {
                                    // Only these three optional properties are created by paste;
                                    // LoadCache and SaveTarget are updated when present but never
                                    // added.
                                    TablePropertyValue sectionProp = new TablePropertyValue
                                    {
                                        TableNodeType = TableNodeType.Property,
                                        Property = propValue[0],
                                        Value = propValue[1]
                                    };
                                    treeListTable.AppendNode(new object[] { sectionProp.Property, sectionProp.Value }, sectionNode, sectionProp);
                                    SectionConfiguration sectionConfiguration = _GetCurrentSectionConfiguration(sectionNode);
                                    if (sectionConfiguration != null)
                                    {
                                        sectionConfiguration.SectionProps.Add(sectionProp);
                                    }
                                    // The appended property lands after Assignment, so Assignment
                                    // is moved back to the end.
                                    _MoveAssignNodeToBottom();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected rows with the tree's own CopyToClipboard, without column headers per
        /// the designer setting; an invalid selection only shows the reason.
        /// </summary>
        void CopyToClipboard()
        {
            string msg;
            if (!_IsCopyValid(out msg))
            {
                MessageBox.Show(msg, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
            else
            {
                treeListTable.CopyToClipboard();
            }
        }

        private void barButtonItemCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopyToClipboard();
        }

        private void barButtonItemPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.PasteClipboardValue();
        }


        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container for designer-created components, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxTableConfig;
        private DevExpress.XtraEditors.DropDownButton dropDownButtonTable;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddSection;
        /// <summary>
        /// The tree type raises the AllowMergeRowCells event that the constructor subscribes.
        /// </summary>
        private CellMergeTreeList treeListTable;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnProperty;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnValue;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxBoolean;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditFilePath;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxSelectMode;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddAssign;
        private DevExpress.XtraEditors.ButtonEdit buttonEditMove;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTargetField;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTableNamesSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTableNamesTarget;
        private DevExpress.XtraBars.PopupMenu popupMenuTable;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxSrcField;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCopy;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPaste;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxAssignment;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTargetFieldExport;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditTableTargetExport;
        private DevExpress.XtraBars.BarButtonItem barButtonItemKey;

        /// <summary>
        /// Disposes the designer-created components when disposing is true, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: the tree with its Property and Value columns and ten
        /// repository editors, the add buttons, the move editor and both popup menus. It wires the
        /// tree and menu event handlers and turns on multi-select, check boxes and horizontal merge
        /// for the tree; the constructor later replaces the captions with localized text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
            this.groupBoxTableConfig = new System.Windows.Forms.GroupBox();
            this.buttonEditMove = new DevExpress.XtraEditors.ButtonEdit();
            this.simpleButtonAddAssign = new DevExpress.XtraEditors.SimpleButton();
            this.treeListTable = new CellMergeTreeList(this.components);
            this.treeListColumnProperty = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemComboBoxBoolean = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemButtonEditFilePath = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemComboBoxSelectMode = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxTargetField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxTableNamesSource = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxTableNamesTarget = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxSrcField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxAssignment = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxTargetFieldExport = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTextEditTableTargetExport = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.dropDownButtonTable = new DevExpress.XtraEditors.DropDownButton();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPaste = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemKey = new DevExpress.XtraBars.BarButtonItem();
            this.simpleButtonAddSection = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenuTable = new DevExpress.XtraBars.PopupMenu(this.components);
            this.groupBoxTableConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditMove.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxBoolean)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFilePath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSelectMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTableNamesSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTableNamesTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSrcField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxAssignment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetFieldExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditTableTargetExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTable)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxTableConfig
            // 
            this.groupBoxTableConfig.Controls.Add(this.buttonEditMove);
            this.groupBoxTableConfig.Controls.Add(this.simpleButtonAddAssign);
            this.groupBoxTableConfig.Controls.Add(this.treeListTable);
            this.groupBoxTableConfig.Controls.Add(this.dropDownButtonTable);
            this.groupBoxTableConfig.Controls.Add(this.simpleButtonAddSection);
            this.groupBoxTableConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxTableConfig.Location = new System.Drawing.Point(0, 0);
            this.groupBoxTableConfig.Name = "groupBoxTableConfig";
            this.groupBoxTableConfig.Size = new System.Drawing.Size(530, 539);
            this.groupBoxTableConfig.TabIndex = 0;
            this.groupBoxTableConfig.TabStop = false;
            this.groupBoxTableConfig.Text = "Table";
            // 
            // buttonEditMove
            // 
            this.buttonEditMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditMove.Location = new System.Drawing.Point(390, 18);
            this.buttonEditMove.Name = "buttonEditMove";
            this.buttonEditMove.Properties.Appearance.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonEditMove.Properties.Appearance.Options.UseBackColor = true;
            this.buttonEditMove.Properties.Appearance.Options.UseTextOptions = true;
            this.buttonEditMove.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.buttonEditMove.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.move_up, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", "Up", null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.move_top, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", "Top", null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.move_down, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", "Down", null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.move_bottom, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, "", "Bottom", null, true)});
            this.buttonEditMove.Properties.ReadOnly = true;
            this.buttonEditMove.Size = new System.Drawing.Size(134, 22);
            this.buttonEditMove.TabIndex = 10;
            this.buttonEditMove.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditMove_ButtonPressed);
            // 
            // simpleButtonAddAssign
            // 
            this.simpleButtonAddAssign.Enabled = false;
            this.simpleButtonAddAssign.Location = new System.Drawing.Point(181, 18);
            this.simpleButtonAddAssign.Name = "simpleButtonAddAssign";
            this.simpleButtonAddAssign.Size = new System.Drawing.Size(92, 24);
            this.simpleButtonAddAssign.TabIndex = 9;
            this.simpleButtonAddAssign.Text = "Add Assignment";
            this.simpleButtonAddAssign.Click += new System.EventHandler(this.simpleButtonAddAssign_Click);
            // 
            // treeListTable
            // 
            this.treeListTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListTable.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnProperty,
            this.treeListColumnValue});
            this.treeListTable.Location = new System.Drawing.Point(6, 48);
            this.treeListTable.Name = "treeListTable";
            this.treeListTable.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeListTable.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this.treeListTable.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeListTable.OptionsBehavior.ShowEditorOnMouseUp = true;
            this.treeListTable.OptionsCustomization.AllowColumnMoving = false;
            this.treeListTable.OptionsFilter.AllowFilterEditor = false;
            this.treeListTable.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListTable.OptionsSelection.MultiSelect = true;
            this.treeListTable.OptionsView.AllowHorizontalMerge = true;
            this.treeListTable.OptionsView.ShowCheckBoxes = true;
            this.treeListTable.OptionsView.ShowIndicator = false;
            this.treeListTable.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxBoolean,
            this.repositoryItemButtonEditFilePath,
            this.repositoryItemComboBoxSelectMode,
            this.repositoryItemComboBoxTargetField,
            this.repositoryItemComboBoxTableNamesSource,
            this.repositoryItemComboBoxTableNamesTarget,
            this.repositoryItemComboBoxSrcField,
            this.repositoryItemComboBoxAssignment,
            this.repositoryItemComboBoxTargetFieldExport,
            this.repositoryItemTextEditTableTargetExport});
            this.treeListTable.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.treeListTable.Size = new System.Drawing.Size(518, 1005);
            this.treeListTable.TabIndex = 7;
            this.treeListTable.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeListTable_CustomNodeCellEdit);
            this.treeListTable.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeListTable_CustomNodeCellEditForEditing);
            this.treeListTable.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeListTable_BeforeCheckNode);
            this.treeListTable.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListTable_AfterCheckNode);
            this.treeListTable.ShownEditor += new System.EventHandler(this.treeListTable_ShownEditor);
            this.treeListTable.HiddenEditor += new System.EventHandler(this.treeListTable_HiddenEditor);
            this.treeListTable.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListTable_CustomDrawNodeCell);
            this.treeListTable.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.treeListTable_CustomDrawNodeCheckBox);
            this.treeListTable.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeListTable_CellValueChanged);
            this.treeListTable.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeListTable_ShowingEditor);
            this.treeListTable.Click += new System.EventHandler(this.treeListTable_Click);
            this.treeListTable.DoubleClick += new System.EventHandler(this.treeListTable_DoubleClick);
            this.treeListTable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeListTable_KeyDown);
            this.treeListTable.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListTable_MouseUp);
            // 
            // treeListColumnProperty
            // 
            this.treeListColumnProperty.MinWidth = 32;
            this.treeListColumnProperty.Name = "treeListColumnProperty";
            this.treeListColumnProperty.OptionsColumn.AllowSort = false;
            this.treeListColumnProperty.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.treeListColumnProperty.Visible = true;
            this.treeListColumnProperty.VisibleIndex = 0;
            // 
            // treeListColumnValue
            // 
            this.treeListColumnValue.Name = "treeListColumnValue";
            this.treeListColumnValue.OptionsColumn.AllowMove = false;
            this.treeListColumnValue.OptionsColumn.AllowSort = false;
            this.treeListColumnValue.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.treeListColumnValue.Visible = true;
            this.treeListColumnValue.VisibleIndex = 1;
            // 
            // repositoryItemComboBoxBoolean
            // 
            this.repositoryItemComboBoxBoolean.AutoHeight = false;
            this.repositoryItemComboBoxBoolean.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxBoolean.Name = "repositoryItemComboBoxBoolean";
            this.repositoryItemComboBoxBoolean.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemButtonEditFilePath
            // 
            this.repositoryItemButtonEditFilePath.AutoHeight = false;
            this.repositoryItemButtonEditFilePath.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditFilePath.Name = "repositoryItemButtonEditFilePath";
            // 
            // repositoryItemComboBoxSelectMode
            // 
            this.repositoryItemComboBoxSelectMode.AutoHeight = false;
            this.repositoryItemComboBoxSelectMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxSelectMode.Name = "repositoryItemComboBoxSelectMode";
            this.repositoryItemComboBoxSelectMode.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboBoxTargetField
            // 
            this.repositoryItemComboBoxTargetField.AutoHeight = false;
            serializableAppearanceObject5.Image = Resources.func;
            serializableAppearanceObject5.Options.UseImage = true;
            this.repositoryItemComboBoxTargetField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.func, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, "", "Expression", null, true)});
            this.repositoryItemComboBoxTargetField.Name = "repositoryItemComboBoxTargetField";
            this.repositoryItemComboBoxTargetField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemComboBoxTargetField.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemComboBoxTargetField_ButtonClick);
            // 
            // repositoryItemComboBoxTableNamesSource
            // 
            this.repositoryItemComboBoxTableNamesSource.AutoHeight = false;
            this.repositoryItemComboBoxTableNamesSource.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxTableNamesSource.Name = "repositoryItemComboBoxTableNamesSource";
            this.repositoryItemComboBoxTableNamesSource.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboBoxTableNamesTarget
            // 
            this.repositoryItemComboBoxTableNamesTarget.AutoHeight = false;
            this.repositoryItemComboBoxTableNamesTarget.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxTableNamesTarget.Name = "repositoryItemComboBoxTableNamesTarget";
            this.repositoryItemComboBoxTableNamesTarget.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboBoxSrcField
            // 
            this.repositoryItemComboBoxSrcField.AutoHeight = false;
            this.repositoryItemComboBoxSrcField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxSrcField.Name = "repositoryItemComboBoxSrcField";
            this.repositoryItemComboBoxSrcField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemComboBoxSrcField.SelectedValueChanged += new System.EventHandler(this.repositoryItemComboBoxSrcField_SelectedValueChanged);
            // 
            // repositoryItemComboBoxAssignment
            // 
            this.repositoryItemComboBoxAssignment.AutoHeight = false;
            serializableAppearanceObject6.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            serializableAppearanceObject6.BackColor2 = System.Drawing.SystemColors.GradientActiveCaption;
            serializableAppearanceObject6.BorderColor = System.Drawing.Color.Azure;
            serializableAppearanceObject6.Options.UseBackColor = true;
            serializableAppearanceObject6.Options.UseBorderColor = true;
            this.repositoryItemComboBoxAssignment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Map", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, "Map", "Map", null, true)});
            this.repositoryItemComboBoxAssignment.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.repositoryItemComboBoxAssignment.Name = "repositoryItemComboBoxAssignment";
            this.repositoryItemComboBoxAssignment.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemComboBoxAssignment_ButtonClick);
            // 
            // repositoryItemComboBoxTargetFieldExport
            // 
            this.repositoryItemComboBoxTargetFieldExport.AutoHeight = false;
            this.repositoryItemComboBoxTargetFieldExport.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, Resources.func, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject7, "", "Expression", null, true)});
            this.repositoryItemComboBoxTargetFieldExport.Name = "repositoryItemComboBoxTargetFieldExport";
            this.repositoryItemComboBoxTargetFieldExport.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemComboBoxTargetFieldExport_ButtonClick);
            // 
            // repositoryItemTextEditTableTargetExport
            // 
            this.repositoryItemTextEditTableTargetExport.AutoHeight = false;
            this.repositoryItemTextEditTableTargetExport.Name = "repositoryItemTextEditTableTargetExport";
            // 
            // dropDownButtonTable
            // 
            this.dropDownButtonTable.DropDownControl = this.popupMenu;
            this.dropDownButtonTable.Enabled = false;
            this.dropDownButtonTable.Location = new System.Drawing.Point(93, 19);
            this.dropDownButtonTable.Name = "dropDownButtonTable";
            this.dropDownButtonTable.Size = new System.Drawing.Size(82, 23);
            this.dropDownButtonTable.TabIndex = 6;
            this.dropDownButtonTable.Text = "Add...";
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3)});
            this.popupMenu.Manager = this.barManager1;
            this.popupMenu.Name = "popupMenu";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Sorting";
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSort_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Filter";
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemFilter_ItemClick);
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = "Distinction";
            this.barButtonItem3.Id = 2;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDisctinct_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.barButtonItem3,
            this.barButtonItem4,
            this.barButtonItem5,
            this.barButtonItemDelete,
            this.barButtonItemCopy,
            this.barButtonItemPaste,
            this.barButtonItemKey});
            this.barManager1.MaxItemId = 9;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(530, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 539);
            this.barDockControlBottom.Size = new System.Drawing.Size(530, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 539);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(530, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 539);
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = "Load target in Cache before conversion";
            this.barButtonItem4.Id = 3;
            this.barButtonItem4.Name = "barButtonItem4";
            this.barButtonItem4.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLoad_ItemClick);
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "Save target after conversion";
            this.barButtonItem5.Id = 4;
            this.barButtonItem5.Name = "barButtonItem5";
            this.barButtonItem5.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSave_ItemClick);
            // 
            // barButtonItemDelete
            // 
            this.barButtonItemDelete.Caption = "Delete";
            this.barButtonItemDelete.Id = 5;
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            // 
            // barButtonItemCopy
            // 
            this.barButtonItemCopy.Caption = "Copy";
            this.barButtonItemCopy.Id = 6;
            this.barButtonItemCopy.Name = "barButtonItemCopy";
            this.barButtonItemCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCopy_ItemClick);
            // 
            // barButtonItemPaste
            // 
            this.barButtonItemPaste.Caption = "Paste";
            this.barButtonItemPaste.Id = 7;
            this.barButtonItemPaste.Name = "barButtonItemPaste";
            this.barButtonItemPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPaste_ItemClick);
            // 
            // barButtonItemKey
            // 
            this.barButtonItemKey.Caption = "Key";
            this.barButtonItemKey.Id = 8;
            this.barButtonItemKey.Name = "barButtonItemKey";
            // 
            // simpleButtonAddSection
            // 
            this.simpleButtonAddSection.Enabled = false;
            this.simpleButtonAddSection.Location = new System.Drawing.Point(6, 19);
            this.simpleButtonAddSection.Name = "simpleButtonAddSection";
            this.simpleButtonAddSection.Size = new System.Drawing.Size(81, 23);
            this.simpleButtonAddSection.TabIndex = 5;
            this.simpleButtonAddSection.Text = "Add Section";
            this.simpleButtonAddSection.Click += new System.EventHandler(this.simpleButtonAddSection_Click);
            // 
            // popupMenuTable
            // 
            this.popupMenuTable.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPaste)});
            this.popupMenuTable.Manager = this.barManager1;
            this.popupMenuTable.Name = "popupMenuTable";
            // 
            // TableConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTableConfig);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "TableConfigControl";
            this.Size = new System.Drawing.Size(530, 539);
            this.groupBoxTableConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditMove.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxBoolean)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFilePath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSelectMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTableNamesSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTableNamesTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSrcField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxAssignment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetFieldExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditTableTargetExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTable)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
