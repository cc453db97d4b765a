namespace LANNOLOR.Amelia.Tools.ImportUI
{
    partial class SimpleImportForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for the Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleImportForm));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonLoad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonVarify = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonUpdate = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRun = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemClear = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReload = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonReport = new DevExpress.XtraBars.BarButtonItem();
            this.importMappingGrid = new LANNOLOR.Amelia.Tools.ImportUI.UserControls.ImportMappingGrid();
            this.groupControlNotification = new DevExpress.XtraEditors.GroupControl();
            this.richEditControl = new DevExpress.XtraRichEdit.RichEditControl();
            this.groupSource = new DevExpress.XtraEditors.GroupControl();
            this.simpleButtonShow = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxEditSource = new DevExpress.XtraEditors.LookUpEdit();
            this.buttonEditSource = new DevExpress.XtraEditors.ButtonEdit();
            this.groupControlTarget = new DevExpress.XtraEditors.GroupControl();
            this.comboBoxEditTarget = new DevExpress.XtraEditors.LookUpEdit();
            this.buttonEditTarget = new DevExpress.XtraEditors.ButtonEdit();
            this.groupControlTransferMode = new DevExpress.XtraEditors.GroupControl();
            this.comboBoxEditTransferMode = new DevExpress.XtraEditors.LookUpEdit();
            this.splitContainerMain = new DevExpress.XtraEditors.SplitContainerControl();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlNotification)).BeginInit();
            this.groupControlNotification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupSource)).BeginInit();
            this.groupSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSource.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlTarget)).BeginInit();
            this.groupControlTarget.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTarget.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditTarget.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlTransferMode)).BeginInit();
            this.groupControlTransferMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTransferMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).BeginInit();
            this.splitContainerMain.SuspendLayout();
            this.xtraScrollableControl2.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonLoad,
            this.barButtonVarify,
            this.barButtonUpdate,
            this.barButtonSave,
            this.barButtonRun,
            this.barButtonReport,
            this.barButtonItemClear,
            this.barButtonItemReload});
            this.barManager1.MaxItemId = 12;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonLoad, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonVarify, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonUpdate, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonSave, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonRun, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemClear),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReload)});
            this.bar1.Text = "Tools";
            // 
            // barButtonLoad
            // 
            this.barButtonLoad.Caption = "Load";
            this.barButtonLoad.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonLoad.Glyph")));
            this.barButtonLoad.Id = 0;
            this.barButtonLoad.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barButtonLoad.LargeGlyph")));
            this.barButtonLoad.Name = "barButtonLoad";
            this.barButtonLoad.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonLoad_ItemClick);
            // 
            // barButtonVarify
            // 
            this.barButtonVarify.Caption = "Verify";
            this.barButtonVarify.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonVarify.Glyph")));
            this.barButtonVarify.Id = 1;
            this.barButtonVarify.Name = "barButtonVarify";
            this.barButtonVarify.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonVarify.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonVarify_ItemClick);
            // 
            // barButtonUpdate
            // 
            this.barButtonUpdate.Caption = "Preview";
            this.barButtonUpdate.Enabled = false;
            this.barButtonUpdate.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonUpdate.Glyph")));
            this.barButtonUpdate.Id = 2;
            this.barButtonUpdate.Name = "barButtonUpdate";
            this.barButtonUpdate.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonUpdate_ItemClick);
            // 
            // barButtonSave
            // 
            this.barButtonSave.Caption = "Save";
            this.barButtonSave.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonSave.Glyph")));
            this.barButtonSave.Id = 3;
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSave_ItemClick);
            // 
            // barButtonRun
            // 
            this.barButtonRun.Caption = "Run";
            this.barButtonRun.Enabled = false;
            this.barButtonRun.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonRun.Glyph")));
            this.barButtonRun.Id = 4;
            this.barButtonRun.Name = "barButtonRun";
            this.barButtonRun.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonRun.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRun_ItemClick);
            // 
            // barButtonItemClear
            // 
            this.barButtonItemClear.Caption = "Clear";
            this.barButtonItemClear.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemClear.Glyph")));
            this.barButtonItemClear.Id = 10;
            this.barButtonItemClear.Name = "barButtonItemClear";
            this.barButtonItemClear.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemClear_ItemClick);
            // 
            // barButtonItemReload
            // 
            this.barButtonItemReload.Caption = "Reload source";
            this.barButtonItemReload.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemReload.Glyph")));
            this.barButtonItemReload.Id = 11;
            this.barButtonItemReload.Name = "barButtonItemReload";
            this.barButtonItemReload.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemReload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemReload_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("barDockControlTop.Appearance.Image")));
            this.barDockControlTop.Appearance.Options.UseImage = true;
            this.barDockControlTop.Appearance.Options.UseTextOptions = true;
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1060, 47);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 620);
            this.barDockControlBottom.Size = new System.Drawing.Size(1060, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 47);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 573);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1060, 47);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 573);
            // 
            // barButtonReport
            // 
            this.barButtonReport.Caption = "Report";
            this.barButtonReport.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonReport.Glyph")));
            this.barButtonReport.Id = 5;
            this.barButtonReport.Name = "barButtonReport";
            this.barButtonReport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // importMappingGrid
            // 
            this.importMappingGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importMappingGrid.Location = new System.Drawing.Point(0, 0);
            this.importMappingGrid.Name = "importMappingGrid";
            this.importMappingGrid.Size = new System.Drawing.Size(755, 551);
            this.importMappingGrid.TabIndex = 2;
            // 
            // groupControlNotification
            // 
            this.groupControlNotification.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControlNotification.Controls.Add(this.richEditControl);
            this.groupControlNotification.Location = new System.Drawing.Point(8, 290);
            this.groupControlNotification.Name = "groupControlNotification";
            this.groupControlNotification.Size = new System.Drawing.Size(263, 253);
            this.groupControlNotification.TabIndex = 4;
            this.groupControlNotification.Text = "Notifications";
            // 
            // richEditControl
            // 
            this.richEditControl.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.richEditControl.Appearance.Text.Options.UseTextOptions = true;
            this.richEditControl.Appearance.Text.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.richEditControl.Appearance.Text.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.richEditControl.Appearance.Text.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.richEditControl.Appearance.Text.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.richEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl.EnableToolTips = true;
            this.richEditControl.Location = new System.Drawing.Point(2, 21);
            this.richEditControl.MenuManager = this.barManager1;
            this.richEditControl.Name = "richEditControl";
            this.richEditControl.Options.DocumentSaveOptions.DefaultFormat = DevExpress.XtraRichEdit.DocumentFormat.Undefined;
            this.richEditControl.Options.HorizontalRuler.ShowLeftIndent = false;
            this.richEditControl.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControl.Options.HorizontalScrollbar.Visibility = DevExpress.XtraRichEdit.RichEditScrollbarVisibility.Visible;
            this.richEditControl.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.richEditControl.ReadOnly = true;
            this.richEditControl.Size = new System.Drawing.Size(259, 230);
            this.richEditControl.TabIndex = 0;
            this.richEditControl.Views.SimpleView.WordWrap = false;
            // 
            // groupSource
            // 
            this.groupSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSource.Controls.Add(this.simpleButtonShow);
            this.groupSource.Controls.Add(this.comboBoxEditSource);
            this.groupSource.Controls.Add(this.buttonEditSource);
            this.groupSource.Location = new System.Drawing.Point(8, 6);
            this.groupSource.Name = "groupSource";
            this.groupSource.Size = new System.Drawing.Size(263, 109);
            this.groupSource.TabIndex = 0;
            this.groupSource.Text = "Source";
            // 
            // simpleButtonShow
            // 
            this.simpleButtonShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonShow.Location = new System.Drawing.Point(188, 80);
            this.simpleButtonShow.Name = "simpleButtonShow";
            this.simpleButtonShow.Size = new System.Drawing.Size(66, 24);
            this.simpleButtonShow.TabIndex = 2;
            this.simpleButtonShow.Text = "Show...";
            this.simpleButtonShow.Click += new System.EventHandler(this.simpleButtonShow_Click);
            // 
            // comboBoxEditSource
            // 
            this.comboBoxEditSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditSource.Location = new System.Drawing.Point(10, 57);
            this.comboBoxEditSource.Name = "comboBoxEditSource";
            this.comboBoxEditSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditSource.Size = new System.Drawing.Size(244, 20);
            this.comboBoxEditSource.TabIndex = 1;
            this.comboBoxEditSource.EditValueChanged += new System.EventHandler(this.comboBoxEdit_EditValueChanged);
            this.comboBoxEditSource.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.comboBoxEdit_EditValueChanging);
            // 
            // buttonEditSource
            // 
            this.buttonEditSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditSource.Location = new System.Drawing.Point(10, 31);
            this.buttonEditSource.Name = "buttonEditSource";
            this.buttonEditSource.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditSource.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditSource.Size = new System.Drawing.Size(244, 20);
            this.buttonEditSource.TabIndex = 0;
            this.buttonEditSource.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditDataSource_ButtonClick);
            this.buttonEditSource.TextChanged += new System.EventHandler(this.buttonEditDataSource_TextChanged);
            // 
            // groupControlTarget
            // 
            this.groupControlTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControlTarget.Controls.Add(this.comboBoxEditTarget);
            this.groupControlTarget.Controls.Add(this.buttonEditTarget);
            this.groupControlTarget.Location = new System.Drawing.Point(8, 121);
            this.groupControlTarget.Name = "groupControlTarget";
            this.groupControlTarget.Size = new System.Drawing.Size(263, 91);
            this.groupControlTarget.TabIndex = 1;
            this.groupControlTarget.Text = "Target";
            // 
            // comboBoxEditTarget
            // 
            this.comboBoxEditTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditTarget.Location = new System.Drawing.Point(10, 57);
            this.comboBoxEditTarget.Name = "comboBoxEditTarget";
            this.comboBoxEditTarget.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditTarget.Size = new System.Drawing.Size(244, 20);
            this.comboBoxEditTarget.TabIndex = 1;
            this.comboBoxEditTarget.EditValueChanged += new System.EventHandler(this.comboBoxEdit_EditValueChanged);
            this.comboBoxEditTarget.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.comboBoxEdit_EditValueChanging);
            // 
            // buttonEditTarget
            // 
            this.buttonEditTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditTarget.Location = new System.Drawing.Point(10, 31);
            this.buttonEditTarget.Name = "buttonEditTarget";
            this.buttonEditTarget.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditTarget.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEditTarget.Size = new System.Drawing.Size(244, 20);
            this.buttonEditTarget.TabIndex = 0;
            this.buttonEditTarget.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditTarget_ButtonClick);
            this.buttonEditTarget.TextChanged += new System.EventHandler(this.buttonEditDataSource_TextChanged);
            // 
            // groupControlTransferMode
            // 
            this.groupControlTransferMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControlTransferMode.Controls.Add(this.comboBoxEditTransferMode);
            this.groupControlTransferMode.Location = new System.Drawing.Point(8, 219);
            this.groupControlTransferMode.Name = "groupControlTransferMode";
            this.groupControlTransferMode.Size = new System.Drawing.Size(263, 64);
            this.groupControlTransferMode.TabIndex = 2;
            this.groupControlTransferMode.Text = "Transfer mode";
            // 
            // comboBoxEditTransferMode
            // 
            this.comboBoxEditTransferMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEditTransferMode.EditValue = "";
            this.comboBoxEditTransferMode.Location = new System.Drawing.Point(10, 31);
            this.comboBoxEditTransferMode.Name = "comboBoxEditTransferMode";
            this.comboBoxEditTransferMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditTransferMode.Size = new System.Drawing.Size(244, 20);
            this.comboBoxEditTransferMode.TabIndex = 0;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerMain.Location = new System.Drawing.Point(13, 53);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.xtraScrollableControl2);
            this.splitContainerMain.Panel1.MinSize = 200;
            this.splitContainerMain.Panel1.Text = "Panel1";
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.xtraScrollableControl1);
            this.splitContainerMain.Panel2.Text = "Panel2";
            this.splitContainerMain.Size = new System.Drawing.Size(1034, 551);
            this.splitContainerMain.SplitterPosition = 274;
            this.splitContainerMain.TabIndex = 1;
            this.splitContainerMain.Text = "splitContainerControl1";
            // 
            // bar2
            // 
            this.bar2.BarName = "Main menu";
            this.bar2.DockCol = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "Main menu";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Clear";
            this.barButtonItem1.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.Glyph")));
            this.barButtonItem1.Id = 10;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Clear";
            this.barButtonItem2.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem2.Glyph")));
            this.barButtonItem2.Id = 10;
            this.barButtonItem2.Name = "barButtonItem2";
            this.barButtonItem2.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // xtraScrollableControl2
            // 
            this.xtraScrollableControl2.AutoScrollMinSize = new System.Drawing.Size(255, 500);
            this.xtraScrollableControl2.Controls.Add(this.groupControlNotification);
            this.xtraScrollableControl2.Controls.Add(this.groupSource);
            this.xtraScrollableControl2.Controls.Add(this.groupControlTransferMode);
            this.xtraScrollableControl2.Controls.Add(this.groupControlTarget);
            this.xtraScrollableControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl2.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl2.Name = "xtraScrollableControl2";
            this.xtraScrollableControl2.Size = new System.Drawing.Size(274, 551);
            this.xtraScrollableControl2.TabIndex = 5;
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.AutoScrollMinSize = new System.Drawing.Size(400, 500);
            this.xtraScrollableControl1.Controls.Add(this.importMappingGrid);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(755, 551);
            this.xtraScrollableControl1.TabIndex = 1;
            // 
            // SimpleImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SimpleImportForm";
            this.Size = new System.Drawing.Size(1060, 620);
            this.Resize += new System.EventHandler(this.SimpleImportForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlNotification)).EndInit();
            this.groupControlNotification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupSource)).EndInit();
            this.groupSource.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditSource.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlTarget)).EndInit();
            this.groupControlTarget.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTarget.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditTarget.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlTransferMode)).EndInit();
            this.groupControlTransferMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTransferMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerMain)).EndInit();
            this.splitContainerMain.ResumeLayout(false);
            this.xtraScrollableControl2.ResumeLayout(false);
            this.xtraScrollableControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonLoad;
        private DevExpress.XtraBars.BarButtonItem barButtonVarify;
        private DevExpress.XtraBars.BarButtonItem barButtonUpdate;
        private DevExpress.XtraBars.BarButtonItem barButtonSave;
        private DevExpress.XtraBars.BarButtonItem barButtonRun;
        private DevExpress.XtraBars.BarButtonItem barButtonReport;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerMain;
        private DevExpress.XtraEditors.GroupControl groupControlNotification;
        private DevExpress.XtraEditors.GroupControl groupControlTransferMode;
        private DevExpress.XtraEditors.LookUpEdit comboBoxEditTransferMode;
        private DevExpress.XtraEditors.GroupControl groupControlTarget;
        private DevExpress.XtraEditors.LookUpEdit comboBoxEditTarget;
        private DevExpress.XtraEditors.ButtonEdit buttonEditTarget;
        private DevExpress.XtraEditors.GroupControl groupSource;
        private DevExpress.XtraEditors.LookUpEdit comboBoxEditSource;
        private DevExpress.XtraEditors.ButtonEdit buttonEditSource;
        private DevExpress.XtraBars.Bar bar2;
        private LANNOLOR.Amelia.Tools.ImportUI.UserControls.ImportMappingGrid importMappingGrid;
        private DevExpress.XtraRichEdit.RichEditControl richEditControl;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButtonShow;
        private DevExpress.XtraBars.BarButtonItem barButtonItemClear;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItemReload;
    }
}
