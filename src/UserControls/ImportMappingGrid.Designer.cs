namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    partial class ImportMappingGrid
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject9 = new DevExpress.Utils.SerializableAppearanceObject();
            this.cellMergeTreeList = new LANNOLOR.Amelia.Tools.ImportUI.UserControls.CellMergeTreeList(this.components);
            this.columnSource = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnTarget = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemButtonEditColHeader = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemComboBoxTargetTable = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxTargetField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxSrcField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxSrcTable = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemButtonEditTable = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonEditField = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonTargetTable = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonSourceField = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemButtonEditExportTargetField = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemTextEditExportTable = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemComboBoxConvertTargetField = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.popupMenuTable = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonAutomap = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeleteTable = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonProcess = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonUserKey = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonUseExpression = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeleteField = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonDeleteAllLine = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuField = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cellMergeTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditColHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSrcField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSrcTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonTargetTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonSourceField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditExportTargetField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditExportTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxConvertTargetField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuField)).BeginInit();
            this.SuspendLayout();
            // 
            // cellMergeTreeList
            // 
            this.cellMergeTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnSource,
            this.columnTarget});
            this.cellMergeTreeList.CustomizationFormBounds = new System.Drawing.Rectangle(729, 375, 210, 179);
            this.cellMergeTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cellMergeTreeList.Location = new System.Drawing.Point(0, 0);
            this.cellMergeTreeList.Name = "cellMergeTreeList";
            this.cellMergeTreeList.OptionsView.AllowHorizontalMerge = true;
            this.cellMergeTreeList.OptionsView.AutoWidth = false;
            this.cellMergeTreeList.OptionsView.HeaderFilterButtonShowMode = DevExpress.XtraEditors.Controls.FilterButtonShowMode.SmartTag;
            this.cellMergeTreeList.OptionsView.ShowIndicator = false;
            this.cellMergeTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxTargetTable,
            this.repositoryItemComboBoxTargetField,
            this.repositoryItemComboBoxSrcField,
            this.repositoryItemComboBoxSrcTable,
            this.repositoryItemButtonEditTable,
            this.repositoryItemButtonEditField,
            this.repositoryItemButtonTargetTable,
            this.repositoryItemButtonSourceField,
            this.repositoryItemButtonEditColHeader,
            this.repositoryItemButtonEditExportTargetField,
            this.repositoryItemTextEditExportTable,
            this.repositoryItemComboBoxConvertTargetField});
            this.cellMergeTreeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.cellMergeTreeList.Size = new System.Drawing.Size(667, 433);
            this.cellMergeTreeList.TabIndex = 0;
            this.cellMergeTreeList.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.cellMergeTreeList_CustomNodeCellEdit);
            this.cellMergeTreeList.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.cellMergeTreeList_CustomNodeCellEditForEditing);
            this.cellMergeTreeList.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.cellMergeTreeList_CustomDrawColumnHeader);
            this.cellMergeTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.cellMergeTreeList_CustomDrawNodeCell);
            this.cellMergeTreeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.cellMergeTreeList_ShowingEditor);
            this.cellMergeTreeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cellMergeTreeList_MouseUp);
            // 
            // columnSource
            // 
            this.columnSource.Caption = "Source";
            this.columnSource.FieldName = "Source";
            this.columnSource.MinWidth = 120;
            this.columnSource.Name = "columnSource";
            this.columnSource.OptionsColumn.AllowMove = false;
            this.columnSource.OptionsColumn.AllowSort = false;
            this.columnSource.Visible = true;
            this.columnSource.VisibleIndex = 1;
            this.columnSource.Width = 160;
            // 
            // columnTarget
            // 
            this.columnTarget.Caption = "Target";
            this.columnTarget.ColumnEdit = this.repositoryItemButtonEditColHeader;
            this.columnTarget.FieldName = "Target";
            this.columnTarget.ImageAlignment = System.Drawing.StringAlignment.Far;
            this.columnTarget.MinWidth = 120;
            this.columnTarget.Name = "columnTarget";
            this.columnTarget.OptionsColumn.AllowMove = false;
            this.columnTarget.OptionsColumn.AllowSort = false;
            this.columnTarget.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.columnTarget.Visible = true;
            this.columnTarget.VisibleIndex = 0;
            this.columnTarget.Width = 200;
            // 
            // repositoryItemButtonEditColHeader
            // 
            this.repositoryItemButtonEditColHeader.AutoHeight = false;
            this.repositoryItemButtonEditColHeader.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Silver;
            serializableAppearanceObject1.Options.UseBackColor = true;
            this.repositoryItemButtonEditColHeader.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Map", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true)});
            this.repositoryItemButtonEditColHeader.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.repositoryItemButtonEditColHeader.Name = "repositoryItemButtonEditColHeader";
            // 
            // repositoryItemComboBoxTargetTable
            // 
            this.repositoryItemComboBoxTargetTable.AutoHeight = false;
            this.repositoryItemComboBoxTargetTable.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxTargetTable.Name = "repositoryItemComboBoxTargetTable";
            this.repositoryItemComboBoxTargetTable.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemComboBoxTargetTable.SelectedValueChanged += new System.EventHandler(this.repositoryItemComboBoxTargetTable_SelectedValueChanged);
            // 
            // repositoryItemComboBoxTargetField
            // 
            this.repositoryItemComboBoxTargetField.AutoHeight = false;
            this.repositoryItemComboBoxTargetField.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            serializableAppearanceObject2.BorderColor = System.Drawing.Color.Silver;
            serializableAppearanceObject2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject2.Options.UseBorderColor = true;
            serializableAppearanceObject2.Options.UseForeColor = true;
            serializableAppearanceObject2.Options.UseImage = true;
            this.repositoryItemComboBoxTargetField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.func, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", "Expression", null, true)});
            this.repositoryItemComboBoxTargetField.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.repositoryItemComboBoxTargetField.Name = "repositoryItemComboBoxTargetField";
            this.repositoryItemComboBoxTargetField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemComboBoxTargetField.SelectedValueChanged += new System.EventHandler(this.repositoryItemComboBoxTargetField_SelectedValueChanged);
            // 
            // repositoryItemComboBoxSrcField
            // 
            this.repositoryItemComboBoxSrcField.AutoHeight = false;
            this.repositoryItemComboBoxSrcField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.repositoryItemComboBoxSrcField.Name = "repositoryItemComboBoxSrcField";
            this.repositoryItemComboBoxSrcField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemComboBoxSrcField.SelectedValueChanged += new System.EventHandler(this.repositoryItemComboBoxSrcField_SelectedValueChanged);
            // 
            // repositoryItemComboBoxSrcTable
            // 
            serializableAppearanceObject3.Options.UseTextOptions = true;
            serializableAppearanceObject3.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemComboBoxSrcTable.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Map", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", "Map", null, true)});
            this.repositoryItemComboBoxSrcTable.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.repositoryItemComboBoxSrcTable.Name = "repositoryItemComboBoxSrcTable";
            this.repositoryItemComboBoxSrcTable.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.repositoryItemComboBoxSrcTable.SelectedValueChanged += new System.EventHandler(this.repositoryItemComboBoxSrcTable_SelectedValueChanged);
            // 
            // repositoryItemButtonEditTable
            // 
            this.repositoryItemButtonEditTable.Appearance.Image = global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.add;
            this.repositoryItemButtonEditTable.Appearance.Options.UseImage = true;
            this.repositoryItemButtonEditTable.Appearance.Options.UseTextOptions = true;
            this.repositoryItemButtonEditTable.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.repositoryItemButtonEditTable.AutoHeight = false;
            serializableAppearanceObject4.Options.UseImage = true;
            serializableAppearanceObject4.Options.UseTextOptions = true;
            serializableAppearanceObject4.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.repositoryItemButtonEditTable.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Add table connection", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.add, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, "", null, null, true)});
            this.repositoryItemButtonEditTable.Name = "repositoryItemButtonEditTable";
            this.repositoryItemButtonEditTable.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemButtonEditTable.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditTable_ButtonClick);
            // 
            // repositoryItemButtonEditField
            // 
            this.repositoryItemButtonEditField.Appearance.Image = global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.add;
            this.repositoryItemButtonEditField.Appearance.Options.UseImage = true;
            this.repositoryItemButtonEditField.Appearance.Options.UseTextOptions = true;
            this.repositoryItemButtonEditField.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.repositoryItemButtonEditField.AutoHeight = false;
            serializableAppearanceObject5.Options.UseImage = true;
            serializableAppearanceObject5.Options.UseTextOptions = true;
            serializableAppearanceObject5.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.repositoryItemButtonEditField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Add field connection", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.add, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, "", null, null, true)});
            this.repositoryItemButtonEditField.Name = "repositoryItemButtonEditField";
            this.repositoryItemButtonEditField.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.repositoryItemButtonEditField.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditField_ButtonClick);
            // 
            // repositoryItemButtonTargetTable
            // 
            this.repositoryItemButtonTargetTable.AutoHeight = false;
            serializableAppearanceObject6.BackColor = System.Drawing.Color.Silver;
            serializableAppearanceObject6.Options.UseBackColor = true;
            this.repositoryItemButtonTargetTable.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Map", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject6, "", null, null, true)});
            this.repositoryItemButtonTargetTable.Name = "repositoryItemButtonTargetTable";
            // 
            // repositoryItemButtonSourceField
            // 
            this.repositoryItemButtonSourceField.AutoHeight = false;
            this.repositoryItemButtonSourceField.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject7.BackColor = System.Drawing.Color.Transparent;
            serializableAppearanceObject7.Options.UseBackColor = true;
            serializableAppearanceObject7.Options.UseImage = true;
            this.repositoryItemButtonSourceField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.func, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject7, "", "Expression", null, true)});
            this.repositoryItemButtonSourceField.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.repositoryItemButtonSourceField.Name = "repositoryItemButtonSourceField";
            // 
            // repositoryItemButtonEditExportTargetField
            // 
            this.repositoryItemButtonEditExportTargetField.AutoHeight = false;
            this.repositoryItemButtonEditExportTargetField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.func, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject8, "", "Expression", null, true)});
            this.repositoryItemButtonEditExportTargetField.Name = "repositoryItemButtonEditExportTargetField";
            this.repositoryItemButtonEditExportTargetField.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditExportTarget_ButtonClick);
            this.repositoryItemButtonEditExportTargetField.EditValueChanged += new System.EventHandler(this.repositoryItemButtonEditExportTargetField_EditValueChanged);
            // 
            // repositoryItemTextEditExportTable
            // 
            this.repositoryItemTextEditExportTable.AutoHeight = false;
            this.repositoryItemTextEditExportTable.Name = "repositoryItemTextEditExportTable";
            this.repositoryItemTextEditExportTable.EditValueChanged += new System.EventHandler(this.repositoryItemTextEditExportTable_EditValueChanged);
            // 
            // repositoryItemComboBoxConvertTargetField
            // 
            this.repositoryItemComboBoxConvertTargetField.AutoHeight = false;
            this.repositoryItemComboBoxConvertTargetField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.func, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject9, "", "Expression", null, true)});
            this.repositoryItemComboBoxConvertTargetField.Name = "repositoryItemComboBoxConvertTargetField";
            this.repositoryItemComboBoxConvertTargetField.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemComboBoxConvertTargetField_ButtonClick);
            this.repositoryItemComboBoxConvertTargetField.EditValueChanged += new System.EventHandler(this.repositoryItemComboBoxConvertTargetField_EditValueChanged);
            // 
            // popupMenuTable
            // 
            this.popupMenuTable.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAutomap),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDeleteTable)});
            this.popupMenuTable.Manager = this.barManager;
            this.popupMenuTable.Name = "popupMenuTable";
            // 
            // barButtonAutomap
            // 
            this.barButtonAutomap.Caption = "Automap";
            this.barButtonAutomap.Id = 1;
            this.barButtonAutomap.Name = "barButtonAutomap";
            this.barButtonAutomap.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAutomap_ItemClick);
            // 
            // barButtonDeleteTable
            // 
            this.barButtonDeleteTable.Caption = "Delete Line";
            this.barButtonDeleteTable.Id = 7;
            this.barButtonDeleteTable.Name = "barButtonDeleteTable";
            this.barButtonDeleteTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDeleteTable_ItemClick);
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonAutomap,
            this.barButtonProcess,
            this.barButtonDeleteTable,
            this.barButtonUserKey,
            this.barButtonUseExpression,
            this.barButtonDeleteField,
            this.barButtonDeleteAllLine});
            this.barManager.MaxItemId = 9;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(667, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 433);
            this.barDockControlBottom.Size = new System.Drawing.Size(667, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 433);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(667, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 433);
            // 
            // barButtonProcess
            // 
            this.barButtonProcess.Caption = "Process Topology";
            this.barButtonProcess.Id = 2;
            this.barButtonProcess.Name = "barButtonProcess";
            // 
            // barButtonUserKey
            // 
            this.barButtonUserKey.Caption = "Use as Key Connection";
            this.barButtonUserKey.Id = 4;
            this.barButtonUserKey.Name = "barButtonUserKey";
            this.barButtonUserKey.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonUserKey_ItemClick);
            // 
            // barButtonUseExpression
            // 
            this.barButtonUseExpression.Caption = "Use Expression";
            this.barButtonUseExpression.Id = 5;
            this.barButtonUseExpression.Name = "barButtonUseExpression";
            this.barButtonUseExpression.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonUseExpression_ItemClick);
            // 
            // barButtonDeleteField
            // 
            this.barButtonDeleteField.Caption = "Delete Line";
            this.barButtonDeleteField.Id = 6;
            this.barButtonDeleteField.Name = "barButtonDeleteField";
            this.barButtonDeleteField.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDeleteField_ItemClick);
            // 
            // barButtonDeleteAllLine
            // 
            this.barButtonDeleteAllLine.Caption = "Delete all lines";
            this.barButtonDeleteAllLine.Id = 8;
            this.barButtonDeleteAllLine.Name = "barButtonDeleteAllLine";
            this.barButtonDeleteAllLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonDeleteAllLine_ItemClick);
            // 
            // popupMenuField
            // 
            this.popupMenuField.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.None, false, this.barButtonUserKey, false),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonUseExpression),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDeleteField),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonDeleteAllLine)});
            this.popupMenuField.Manager = this.barManager;
            this.popupMenuField.Name = "popupMenuField";
            // 
            // ImportMappingGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cellMergeTreeList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ImportMappingGrid";
            this.Size = new System.Drawing.Size(667, 433);
            ((System.ComponentModel.ISupportInitialize)(this.cellMergeTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditColHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTargetField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSrcField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxSrcTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonTargetTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonSourceField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditExportTargetField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditExportTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxConvertTargetField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuField)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CellMergeTreeList cellMergeTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnTarget;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTargetTable;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTargetField;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxSrcField;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxSrcTable;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditTable;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditField;
        private DevExpress.XtraBars.PopupMenu popupMenuTable;
        private DevExpress.XtraBars.PopupMenu popupMenuField;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonAutomap;
        private DevExpress.XtraBars.BarButtonItem barButtonProcess;
        private DevExpress.XtraBars.BarButtonItem barButtonDeleteTable;
        private DevExpress.XtraBars.BarButtonItem barButtonUserKey;
        private DevExpress.XtraBars.BarButtonItem barButtonUseExpression;
        private DevExpress.XtraBars.BarButtonItem barButtonDeleteField;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonTargetTable;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonSourceField;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditColHeader;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditExportTargetField;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditExportTable;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxConvertTargetField;
        private DevExpress.XtraBars.BarButtonItem barButtonDeleteAllLine;
    }
}
