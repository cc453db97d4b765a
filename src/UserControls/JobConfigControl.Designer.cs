namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    partial class JobConfigControl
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject49 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject50 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject51 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject52 = new DevExpress.Utils.SerializableAppearanceObject();
            this.groupBoxJob = new System.Windows.Forms.GroupBox();
            this.simpleButtonAddTop = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddVar = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEditMove = new DevExpress.XtraEditors.ButtonEdit();
            this.treeListJob = new LANNOLOR.Amelia.Tools.ImportUI.UserControls.CellMergeTreeList(this.components);
            this.columnAttr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemComboBoxBoolean = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemButtonEditFileBrower = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemSrcLookupProviderType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.repositoryItemComboBoxJobMode = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTextEditEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemComboBoxVarType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemComboBoxTopology = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.repositoryItemTextEditBridge = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.repositoryItemTargetLookupProviderType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.simpleButtonAddJob = new DevExpress.XtraEditors.SimpleButton();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemVariable = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTopology = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDelete = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPaste = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenuJob = new DevExpress.XtraBars.PopupMenu(this.components);
            this.groupBoxJob.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditMove.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxBoolean)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFileBrower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSrcLookupProviderType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxJobMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxVarType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTopology)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditBridge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTargetLookupProviderType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuJob)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxJob
            // 
            this.groupBoxJob.Controls.Add(this.simpleButtonAddTop);
            this.groupBoxJob.Controls.Add(this.simpleButtonAddVar);
            this.groupBoxJob.Controls.Add(this.buttonEditMove);
            this.groupBoxJob.Controls.Add(this.treeListJob);
            this.groupBoxJob.Controls.Add(this.simpleButtonAddJob);
            this.groupBoxJob.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxJob.Location = new System.Drawing.Point(0, 0);
            this.groupBoxJob.Name = "groupBoxJob";
            this.groupBoxJob.Size = new System.Drawing.Size(389, 534);
            this.groupBoxJob.TabIndex = 0;
            this.groupBoxJob.TabStop = false;
            this.groupBoxJob.Text = "Job";
            // 
            // simpleButtonAddTop
            // 
            this.simpleButtonAddTop.Enabled = false;
            this.simpleButtonAddTop.Location = new System.Drawing.Point(144, 19);
            this.simpleButtonAddTop.Name = "simpleButtonAddTop";
            this.simpleButtonAddTop.Size = new System.Drawing.Size(75, 23);
            this.simpleButtonAddTop.TabIndex = 6;
            this.simpleButtonAddTop.Text = "Add topology";
            this.simpleButtonAddTop.Click += new System.EventHandler(this.simpleButtonAddTop_Click);
            // 
            // simpleButtonAddVar
            // 
            this.simpleButtonAddVar.Enabled = false;
            this.simpleButtonAddVar.Location = new System.Drawing.Point(70, 19);
            this.simpleButtonAddVar.Name = "simpleButtonAddVar";
            this.simpleButtonAddVar.Size = new System.Drawing.Size(71, 23);
            this.simpleButtonAddVar.TabIndex = 5;
            this.simpleButtonAddVar.Text = "Add variable";
            this.simpleButtonAddVar.Click += new System.EventHandler(this.simpleButtonAddVar_Click);
            // 
            // buttonEditMove
            // 
            this.buttonEditMove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditMove.Location = new System.Drawing.Point(252, 19);
            this.buttonEditMove.Name = "buttonEditMove";
            this.buttonEditMove.Properties.Appearance.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonEditMove.Properties.Appearance.Options.UseBackColor = true;
            this.buttonEditMove.Properties.Appearance.Options.UseTextOptions = true;
            this.buttonEditMove.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.buttonEditMove.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.move_up, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject49, "", "Up", null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, true, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.move_top, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject50, "", "Top", null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.move_down1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject51, "", "Down", null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, global::LANNOLOR.Amelia.Tools.ImportUI.Properties.Resources.move_bottom, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject52, "", "Bottom", null, true)});
            this.buttonEditMove.Properties.ReadOnly = true;
            this.buttonEditMove.Size = new System.Drawing.Size(131, 22);
            this.buttonEditMove.TabIndex = 3;
            this.buttonEditMove.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditMove_ButtonPressed);
            // 
            // treeListJob
            // 
            this.treeListJob.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListJob.Appearance.FocusedCell.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.treeListJob.Appearance.FocusedCell.Options.UseBorderColor = true;
            this.treeListJob.Appearance.FocusedRow.BackColor = System.Drawing.Color.LightGreen;
            this.treeListJob.Appearance.FocusedRow.BorderColor = System.Drawing.Color.LightGreen;
            this.treeListJob.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListJob.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.treeListJob.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnAttr,
            this.columnValue});
            this.treeListJob.Location = new System.Drawing.Point(6, 48);
            this.treeListJob.Name = "treeListJob";
            this.treeListJob.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeListJob.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this.treeListJob.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeListJob.OptionsBehavior.ShowEditorOnMouseUp = true;
            this.treeListJob.OptionsCustomization.AllowColumnMoving = false;
            this.treeListJob.OptionsFilter.AllowFilterEditor = false;
            this.treeListJob.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.treeListJob.OptionsSelection.MultiSelect = true;
            this.treeListJob.OptionsView.AllowHorizontalMerge = true;
            this.treeListJob.OptionsView.ShowCheckBoxes = true;
            this.treeListJob.OptionsView.ShowIndicator = false;
            this.treeListJob.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxBoolean,
            this.repositoryItemButtonEditFileBrower,
            this.repositoryItemSrcLookupProviderType,
            this.repositoryItemComboBoxJobMode,
            this.repositoryItemTextEditEdit,
            this.repositoryItemComboBoxVarType,
            this.repositoryItemComboBoxTopology,
            this.repositoryItemTextEditBridge,
            this.repositoryItemTargetLookupProviderType});
            this.treeListJob.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.treeListJob.Size = new System.Drawing.Size(377, 480);
            this.treeListJob.TabIndex = 2;
            this.treeListJob.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeListJob_CustomNodeCellEdit);
            this.treeListJob.CustomNodeCellEditForEditing += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.treeListJob_CustomNodeCellEditForEditing);
            this.treeListJob.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.treeListJob_BeforeCheckNode);
            this.treeListJob.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListJob_AfterCheckNode);
            this.treeListJob.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListJob_FocusedNodeChanged);
            this.treeListJob.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.treeListJob_ValidatingEditor);
            this.treeListJob.ShownEditor += new System.EventHandler(this.treeListJob_ShownEditor);
            this.treeListJob.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeListJob_CustomDrawNodeCell);
            this.treeListJob.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.treeListJob_CustomDrawNodeCheckBox);
            this.treeListJob.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeListJob_CellValueChanged);
            this.treeListJob.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.treeListJob_ShowingEditor);
            this.treeListJob.Click += new System.EventHandler(this.treeListJob_Click);
            this.treeListJob.DoubleClick += new System.EventHandler(this.treeListJob_DoubleClick);
            this.treeListJob.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeListJob_KeyDown);
            this.treeListJob.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeListJob_MouseUp);
            // 
            // columnAttr
            // 
            this.columnAttr.Caption = "Property";
            this.columnAttr.FieldName = "Property";
            this.columnAttr.MinWidth = 32;
            this.columnAttr.Name = "columnAttr";
            this.columnAttr.OptionsColumn.AllowSort = false;
            this.columnAttr.Visible = true;
            this.columnAttr.VisibleIndex = 0;
            // 
            // columnValue
            // 
            this.columnValue.Caption = "Value";
            this.columnValue.FieldName = "Value";
            this.columnValue.Name = "columnValue";
            this.columnValue.OptionsColumn.AllowSort = false;
            this.columnValue.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.columnValue.Visible = true;
            this.columnValue.VisibleIndex = 1;
            // 
            // repositoryItemComboBoxBoolean
            // 
            this.repositoryItemComboBoxBoolean.AutoHeight = false;
            this.repositoryItemComboBoxBoolean.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxBoolean.Name = "repositoryItemComboBoxBoolean";
            this.repositoryItemComboBoxBoolean.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemButtonEditFileBrower
            // 
            this.repositoryItemButtonEditFileBrower.Appearance.Options.UseTextOptions = true;
            this.repositoryItemButtonEditFileBrower.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.repositoryItemButtonEditFileBrower.AutoHeight = false;
            this.repositoryItemButtonEditFileBrower.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEditFileBrower.Name = "repositoryItemButtonEditFileBrower";
            this.repositoryItemButtonEditFileBrower.UseReadOnlyAppearance = false;
            this.repositoryItemButtonEditFileBrower.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditFileBrower_ButtonPressed);
            // 
            // repositoryItemSrcLookupProviderType
            // 
            this.repositoryItemSrcLookupProviderType.AutoHeight = false;
            this.repositoryItemSrcLookupProviderType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSrcLookupProviderType.Name = "repositoryItemSrcLookupProviderType";
            this.repositoryItemSrcLookupProviderType.EditValueChanged += new System.EventHandler(this.repositoryItemLookupProviderType_EditValueChanged);
            // 
            // repositoryItemComboBoxJobMode
            // 
            this.repositoryItemComboBoxJobMode.AutoHeight = false;
            this.repositoryItemComboBoxJobMode.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxJobMode.Name = "repositoryItemComboBoxJobMode";
            this.repositoryItemComboBoxJobMode.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemTextEditEdit
            // 
            this.repositoryItemTextEditEdit.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.repositoryItemTextEditEdit.Appearance.BackColor2 = System.Drawing.Color.PowderBlue;
            this.repositoryItemTextEditEdit.Appearance.Options.UseBackColor = true;
            this.repositoryItemTextEditEdit.AppearanceFocused.BackColor = System.Drawing.Color.WhiteSmoke;
            this.repositoryItemTextEditEdit.AppearanceFocused.BackColor2 = System.Drawing.Color.PowderBlue;
            this.repositoryItemTextEditEdit.AppearanceFocused.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.repositoryItemTextEditEdit.AppearanceFocused.Options.UseBackColor = true;
            this.repositoryItemTextEditEdit.AppearanceFocused.Options.UseFont = true;
            this.repositoryItemTextEditEdit.AutoHeight = false;
            this.repositoryItemTextEditEdit.Name = "repositoryItemTextEditEdit";
            // 
            // repositoryItemComboBoxVarType
            // 
            this.repositoryItemComboBoxVarType.AutoHeight = false;
            this.repositoryItemComboBoxVarType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxVarType.Name = "repositoryItemComboBoxVarType";
            this.repositoryItemComboBoxVarType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemComboBoxTopology
            // 
            this.repositoryItemComboBoxTopology.AutoHeight = false;
            this.repositoryItemComboBoxTopology.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemComboBoxTopology.Name = "repositoryItemComboBoxTopology";
            this.repositoryItemComboBoxTopology.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // repositoryItemTextEditBridge
            // 
            this.repositoryItemTextEditBridge.AutoHeight = false;
            this.repositoryItemTextEditBridge.Name = "repositoryItemTextEditBridge";
            // 
            // repositoryItemTargetLookupProviderType
            // 
            this.repositoryItemTargetLookupProviderType.AutoHeight = false;
            this.repositoryItemTargetLookupProviderType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemTargetLookupProviderType.Name = "repositoryItemTargetLookupProviderType";
            this.repositoryItemTargetLookupProviderType.EditValueChanged += new System.EventHandler(this.repositoryItemLookupProviderType_EditValueChanged);
            // 
            // simpleButtonAddJob
            // 
            this.simpleButtonAddJob.Location = new System.Drawing.Point(6, 19);
            this.simpleButtonAddJob.Name = "simpleButtonAddJob";
            this.simpleButtonAddJob.Size = new System.Drawing.Size(61, 23);
            this.simpleButtonAddJob.TabIndex = 0;
            this.simpleButtonAddJob.Text = "Add Job";
            this.simpleButtonAddJob.Click += new System.EventHandler(this.simpleButtonAddJob_Click);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemVariable,
            this.barButtonItemTopology,
            this.barButtonItemDelete,
            this.barButtonItemCopy,
            this.barButtonItemPaste});
            this.barManager1.MaxItemId = 7;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(389, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 534);
            this.barDockControlBottom.Size = new System.Drawing.Size(389, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 534);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(389, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 534);
            // 
            // barButtonItemVariable
            // 
            this.barButtonItemVariable.Caption = "Add variable";
            this.barButtonItemVariable.Id = 3;
            this.barButtonItemVariable.Name = "barButtonItemVariable";
            // 
            // barButtonItemTopology
            // 
            this.barButtonItemTopology.Caption = "Add topology";
            this.barButtonItemTopology.Id = 4;
            this.barButtonItemTopology.Name = "barButtonItemTopology";
            // 
            // barButtonItemDelete
            // 
            this.barButtonItemDelete.Caption = "Delete";
            this.barButtonItemDelete.Id = 2;
            this.barButtonItemDelete.Name = "barButtonItemDelete";
            this.barButtonItemDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDelete_ItemClick);
            // 
            // barButtonItemCopy
            // 
            this.barButtonItemCopy.Caption = "Copy";
            this.barButtonItemCopy.Id = 5;
            this.barButtonItemCopy.Name = "barButtonItemCopy";
            this.barButtonItemCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCopy_ItemClick);
            // 
            // barButtonItemPaste
            // 
            this.barButtonItemPaste.Caption = "Paste";
            this.barButtonItemPaste.Id = 6;
            this.barButtonItemPaste.Name = "barButtonItemPaste";
            this.barButtonItemPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPaste_ItemClick);
            // 
            // popupMenuJob
            // 
            this.popupMenuJob.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPaste)});
            this.popupMenuJob.Manager = this.barManager1;
            this.popupMenuJob.Name = "popupMenuJob";
            // 
            // JobConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxJob);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "JobConfigControl";
            this.Size = new System.Drawing.Size(389, 534);
            this.groupBoxJob.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditMove.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxBoolean)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditFileBrower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSrcLookupProviderType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxJobMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxVarType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTopology)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditBridge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTargetLookupProviderType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuJob)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxJob;
        private CellMergeTreeList treeListJob;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddJob;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnAttr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnValue;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxBoolean;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditFileBrower;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxJobMode;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditEdit;
        private DevExpress.XtraBars.PopupMenu popupMenuJob;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDelete;
        private DevExpress.XtraBars.BarButtonItem barButtonItemVariable;
        private DevExpress.XtraBars.BarButtonItem barButtonItemTopology;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddTop;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddVar;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxVarType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTopology;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditBridge;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCopy;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPaste;
        private DevExpress.XtraEditors.ButtonEdit buttonEditMove;

        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemSrcLookupProviderType;

        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemTargetLookupProviderType;

    }
}
