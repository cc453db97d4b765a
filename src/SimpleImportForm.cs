/*
 * Hosts the interactive import workflow: the user picks a source and a target provider type and
 * location, edits table and field mappings in the mapping grid, then verifies, previews and runs a
 * conversion through the import engine's Converter. The state every handler reads is shared across
 * the two provider combos, the two button edits and the grid's SourceDataProvider and
 * TargetDataProvider. Each button edit's ToolTip holds the full path and its Text only the short
 * name. Any change to that state goes through _UIChanged, which disables Run and Preview; they are
 * first enabled by a successful Verify. A whole setup can be saved to XML through a small
 * serializable class and loaded back from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Infrastructure.Interface.Enum;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.SharedComponents;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using LANNOLOR.Amelia.Tools.ImportUI.UserControls;
using System.Collections;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANNOLOR.Amelia.Infrastructure.Interface;
using System.Drawing;
using DevExpress.XtraSplashScreen;
using LANNOLOR.Amelia.Navigator.Interface.Services;
using LANNOLOR.Amelia.SharedComponents.Forms;
using LANNOLOR.Amelia.ProjectNodeData.Interface;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    /// <summary>
    /// Import form.
    /// </summary>
    [SmartPart]
    public partial class SimpleImportForm : UserControl, ISimpleImportForm, ISmartPartInfoProvider
    {
        /// <summary>
        /// Display name of the model database, read from the IDataTableContainer service in OnLoad,
        /// or null when that service is absent. It fills the source or target box whenever that
        /// side is switched to AmeliaDB.
        /// </summary>
        private string _currentDbName;
        /// <summary>
        /// One folder dialog is shared by source and target geodatabase selection, so its
        /// SelectedPath carries over between uses. Its Validating hook accepts only folders named
        /// *.gdb.
        /// </summary>
        private FolderBrowserDialogEx _folderBrowserDlg;
        #region Private Fields

        /// <summary>
        /// Set through the injected Presenter property before the control loads. OnLoad,
        /// GetSmartPartInfo and every lookup of WorkItem services depend on it being non-null.
        /// </summary>
        private SimpleImportFormPresenter _presenter;

        
        #endregion
        #region Constructors and Destructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SimpleImportForm()
        {
            // Creates the designer controls and wires their events; every line below assumes these
            // fields already exist.
            this.InitializeComponent();

            // Edits made inside the grid route to _UIChanged, so changing any mapping disables Run
            // and Preview until the next Verify.
            this.importMappingGrid.UIChanged += this.importMappingGrid_UIChanged;

            // Set all text caption.
            this.bar1.Text = Resources.SimpleImportForm_Tools;
            // Captions from the resources replace the designer's literal text, so the displayed
            // wording comes from the resource set.
            this.barButtonLoad.Caption = Resources.SimpleImportForm_Load;
            this.barButtonVarify.Caption = Resources.SimpleImportForm_Verify;
            this.barButtonUpdate.Caption = Resources.SimpleImportForm_Update;
            this.barButtonSave.Caption = Resources.SimpleImportForm_Save;
            this.barButtonRun.Caption = Resources.SimpleImportForm_Run;
            this.barButtonReport.Caption = Resources.SimpleImportForm_Report;

            this.groupControlNotification.Text = Resources.SimpleImportForm_Notifications;
            this.groupSource.Text = Resources.SimpleImportForm_Source;
            this.simpleButtonShow.Text = Resources.SimpleImportForm_Show;
            
            this.groupControlTarget.Text = Resources.SimpleImportForm_Target;
            this.groupControlTransferMode.Text = Resources.SimpleImportForm_Transfer_mode;

            this.bar2.Text = Resources.SimpleImportForm_Main_menu;

            // The dialog is set up to pick folders only. Because the edit box is shown, the user
            // can also type a path, which dlg_Validating then checks.
            this._folderBrowserDlg = new FolderBrowserDialogEx();
            this._folderBrowserDlg.Description = Resources.FolderBrowserEX_Title;
            this._folderBrowserDlg.ShowNewFolderButton = true;
            this._folderBrowserDlg.ShowEditBox = true;
            this._folderBrowserDlg.NewStyle = true;
            this._folderBrowserDlg.ShowBothFilesAndFolders = false;
            this._folderBrowserDlg.ShowFullPathInEditBox = true;

            // Routes the dialog's Validating event to dlg_Validating, which accepts only existing
            // folders whose name ends in .gdb.
            this._folderBrowserDlg.Validating += dlg_Validating;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the presenter.
        /// </summary>
        /// <value>
        /// The presenter.
        /// </value>
        [CreateNew]
        public SimpleImportFormPresenter Presenter
        {
            // The container creates a new presenter for this property. The setter also gives the
            // presenter a reference back to this view, so the presenter can reach the view.
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// The get smart part info.
        /// </summary>
        /// <param name="smartPartInfoType">
        /// The smart part info type.
        /// </param>
        /// <returns>
        /// A part info object.
        /// </returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Delegates entirely to the presenter, so the presenter must be set before smart part
            // info is requested.
            return (this._presenter.GetSmartPartInfo(smartPartInfoType));
        }

        #endregion

        #region Methods
        /// <summary>
        /// Readies the presenter, takes the name of the model database and fills the combo boxes
        /// before Load subscribers run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The presenter is readied first. The database name is captured before _InitCombobox
            // because setting up the target combo puts that name into the target box. base.OnLoad
            // runs last.
            this._presenter.OnViewReady();
            var dataTableContainer = this._presenter.WorkItem.Services.Get<IDataTableContainer>();
            // A missing container service leaves the name null, so a side set to AmeliaDB then
            // shows empty text.
            this._currentDbName = dataTableContainer != null ? dataTableContainer.DatabaseName : null;
            this._InitCombobox();

            base.OnLoad(e);
        }

        /// <summary>
        /// Init combobox of data source type.
        /// </summary>
        private void _InitCombobox()
        {
            // The source list offers every provider type. The source starts as ExcelFile and the
            // target as AmeliaDB.
            IList dataSourceTypeList = EnumHelper.ToList(typeof(DataProviderType));

            // Allow to change source provider.
            this.comboBoxEditSource.EditValueChanged -= this.comboBoxEdit_EditValueChanged;
            this.comboBoxEditSource.Properties.DisplayMember = "Value";
            this.comboBoxEditSource.Properties.Columns.Add(new LookUpColumnInfo("Value", "Supported type"));
            this.comboBoxEditSource.Properties.ValueMember = "Key";
            this.comboBoxEditSource.Properties.DataSource = dataSourceTypeList;
            this.comboBoxEditSource.EditValue = DataProviderType.ExcelFile;

            // Allow to change target provider.
            this.comboBoxEditTarget.EditValueChanged -= this.comboBoxEdit_EditValueChanged;
            this.comboBoxEditTarget.Properties.DisplayMember = "Value";
            this.comboBoxEditTarget.Properties.Columns.Add(new LookUpColumnInfo("Value", "Supported type"));
            this.comboBoxEditTarget.Properties.ValueMember = "Key";
            IList dataTargetTypeList = EnumHelper.ToList(typeof(DataProviderType), DataProviderType.CADFile);
            this.comboBoxEditTarget.Properties.DataSource = dataTargetTypeList;
            this.comboBoxEditTarget.EditValue = DataProviderType.AmeliaDB;

            // Reattached only now, so that user changes from here on update the boxes, the
            // providers and the convert mode.
            this.comboBoxEditSource.EditValueChanged += this.comboBoxEdit_EditValueChanged;
            this.comboBoxEditTarget.EditValueChanged += this.comboBoxEdit_EditValueChanged;
            
            // The grid starts with a database-backed target provider, matching the AmeliaDB
            // default chosen above. It is replaced when the target combo or the target box
            // changes.
            var db = new AmeliaDatabaseDataProvider(this._presenter.WorkItem.Services.Get<IDataTableContainer>());
            this.importMappingGrid.TargetDataProvider = db;

            // Lists every TransferMode value with its enum name as the display text. The combo
            // stores the enum itself as EditValue, which Verify, Preview, Run and Save cast back
            // to TransferMode.
            List<KeyValuePair<TransferMode, string>> transferModeList = new List<KeyValuePair<TransferMode, string>>();
            foreach (TransferMode tm in Enum.GetValues(typeof(TransferMode)))
            {
                transferModeList.Add(new KeyValuePair<TransferMode, string>(tm, tm.ToString()));
            }
            this.comboBoxEditTransferMode.Properties.DisplayMember = "Value";
            this.comboBoxEditTransferMode.Properties.ValueMember = "Key";
            this.comboBoxEditTransferMode.Properties.Columns.Add(new LookUpColumnInfo("Value","Transfer mode"));
            this.comboBoxEditTransferMode.Properties.DataSource = transferModeList;
            // Update is the initial transfer mode.
            this.comboBoxEditTransferMode.EditValue = TransferMode.Update;

            // The target box shows the database name and is disabled because the default target is
            // the database. comboBoxEdit_EditValueChanged toggles it afterwards.
            this.buttonEditTarget.EditValue = _currentDbName;
            this.buttonEditTarget.Enabled = false;
        }

        /// <summary>
        /// Gets ImportUIDataProvider based on the specified file and source data provider type.
        /// </summary>
        /// <param name="selectedProviderType">Provider type of the data provider will be return.</param>
        /// <param name="fileName">File name to create an data provider.</param>
        /// <returns>The data provider for the specified type; null if the type is not supported.</returns>
        private IImportUIDataProvider _GetImportUIDataProvider(DataProviderType selectedProviderType, string fileName, bool loadSource = true)
        {
            // Returns null for any type not handled below. When loadSource is false, a file
            // provider is created without reading its data, which is how target paths are opened.
            // The map projection string is fetched only when the setup service exists, and only
            // the shape file provider uses it.
            IImportUIDataProvider dataProvider = null;
            string mapProjectionString = null;
            var setupProvider = _presenter.WorkItem.Services.Get<ISetupDataAccessor>();
            if (setupProvider != null)
            {
                mapProjectionString = setupProvider.GetMapProjectionString();
            }

            switch (selectedProviderType)
            {
                case DataProviderType.ExcelFile:
                    // The spreadsheet provider receives the current target data and the cleaned
                    // mappings from _GetMappings. targetData is null while no target provider is
                    // set.
                    ADataSet targetData = importMappingGrid.TargetDataProvider == null ? null : new ADataSet() { Data = importMappingGrid.TargetDataProvider.DataSource };
                    dataProvider = new AmeliaSpreadsheetDataProvider(fileName, targetData, _GetMappings());
                    if(loadSource)
                        (dataProvider as DataTableSourceProviderBase).LoadSource();
                    break;
                case DataProviderType.ShapeFile:
                    dataProvider = new AmeliaShapeFileDataProvider(fileName, mapProjectionString);
                    if (loadSource)
                        (dataProvider as DataTableSourceProviderBase).LoadSource();
                    break;
                case DataProviderType.XMLFile:
                    dataProvider = new AmeliaXMLFileDataProvider(fileName);
                    if (loadSource)
                        (dataProvider as DataTableSourceProviderBase).LoadSource();
                    break;
                case DataProviderType.ODBC:
                    dataProvider = new AmeliaODBCDataProvider(fileName);
                    if (loadSource)
                        (dataProvider as DataTableSourceProviderBase).LoadSource();
                    break;
                case DataProviderType.Geodatabse:
                    dataProvider = new AmeliaGeodatabaseDataProvider(fileName);
                    if (loadSource)
                        (dataProvider as DataTableSourceProviderBase).LoadSource();
                    break;
                // Wraps the container service. The path argument and the loadSource flag play no
                // part for this type.
                case DataProviderType.AmeliaDB:
                    dataProvider = new AmeliaDatabaseDataProvider(_presenter.WorkItem.Services.Get<IDataTableContainer>());
                    break;
                case DataProviderType.CADFile:
                    dataProvider = new AmeliaCadDataProvider(fileName);
                    if (loadSource)
                        (dataProvider as DataTableSourceProviderBase).LoadSource();
                    break;
            }
            return dataProvider;
        }

        /// <summary>
        /// Gets the convert mode based on the source and target data provider type.
        /// </summary>
        /// <returns></returns>
        private ConvertMode _GetConvertMode()
        {
            // Derives the conversion shape from the two combo values. A database target with a
            // file source gives TableToMultiTables, a database source with a file target gives
            // MultiTablesToTable, and two non-database types give MultiTablesToMultiTables. If
            // both are AmeliaDB the TableToMultiTables default stays, a pair the combos'
            // EditValueChanging handler refuses. Both combos must hold a value, because the casts
            // throw on null.
            ConvertMode convertMode = ConvertMode.TableToMultiTables;
            DataProviderType srcProviderType = (DataProviderType)this.comboBoxEditSource.EditValue;
            DataProviderType targetProviderType = (DataProviderType)this.comboBoxEditTarget.EditValue;
            if (targetProviderType != DataProviderType.AmeliaDB || srcProviderType != DataProviderType.AmeliaDB)
            {
                if (targetProviderType == DataProviderType.AmeliaDB)
                {
                    convertMode = ConvertMode.TableToMultiTables;
                }
                else
                    if (srcProviderType == DataProviderType.AmeliaDB)
                        convertMode = ConvertMode.MultiTablesToTable;
                    else
                        convertMode = ConvertMode.MultiTablesToMultiTables;
            }
            return convertMode;
        }

        /// <summary>
        /// Gets TableFieldsMapping that include the tables and fields mapping information from the grid and is used by the import core.
        /// </summary>
        /// <returns></returns>
        private List<TableFieldsMapping> _GetMappings()
        {
            // Builds engine mappings from the grid, dropping any table whose source or target name
            // is empty and any field without a source name. Example: a table A→B with fields
            // id→muid, len→length and an empty source mapped to note yields one mapping holding
            // two field entries.
            List<TableFieldsMapping> tableMappings = new List<TableFieldsMapping>();

            foreach (var item in this.importMappingGrid.GetTableFieldsMappings())
            {
                if (!string.IsNullOrEmpty(item.Table.Source) && !string.IsNullOrEmpty(item.Table.Target))
                {
                    TableFieldsMapping mapping = new TableFieldsMapping(item.Table.Source, item.Table.Target);

                    foreach (FieldMappingDefinition fm in item.Fields)
                    {
                        if (!string.IsNullOrEmpty(fm.Source))
                        {
                            mapping.FieldsMapping.Add(fm.Source, fm.Target);
                        }
                    }

                    tableMappings.Add(mapping);
                }
            }

            return tableMappings;
        }

        /// <summary>
        /// Handles the ButtonClick event of the buttonEditDataSource control.
        /// Selects data source.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void buttonEditDataSource_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Picks the source location for the current source type. Geodatabases are chosen as a
            // folder through the shared folder dialog; every other type as one existing file,
            // filtered by that type's dialog filter. A cancelled dialog leaves selectedFile null,
            // and then nothing changes.
            DataProviderType selectedSrcProviderType = (DataProviderType)this.comboBoxEditSource.EditValue;
            string selectedFile = null;
            if (selectedSrcProviderType == DataProviderType.Geodatabse)
            {
                // The last geodatabase parent folder is remembered in a file named folderbrowser
                // in the temp folder, holding text such as DefaultPath=D:\maps. The text is split
                // on '=' and used only when exactly two parts result, so a remembered path that
                // itself contains '=' is not restored.
                var configFile = Path.Combine(Path.GetTempPath(), "folderbrowser");
                if (System.IO.File.Exists(configFile))
                {
                    string setting = System.IO.File.ReadAllText(configFile);
                    var content = setting.Split('=');
                    if (content.Length == 2)
                    {
                        this._folderBrowserDlg.SelectedPath = content[1];
                    }
                }
                if (this._folderBrowserDlg.ShowDialog() == DialogResult.OK)
                {
                    selectedFile = this._folderBrowserDlg.SelectedPath;
                    // Stores the parent of the chosen folder. Choosing D:\maps\roads.gdb writes
                    // DefaultPath=D:\maps, so the next browse opens next to it.
                    var configInfo = string.Format("DefaultPath={0}", Directory.GetParent(selectedFile).FullName);
                    System.IO.File.WriteAllText(configFile, configInfo);
                }
            }
            else
            {
                OpenFileDialog openFileDig = new OpenFileDialog();
                openFileDig.Multiselect = false;
                openFileDig.Title = Resources.SimpleImportForm_Select_Data_Source;
                openFileDig.CheckFileExists = true;
                openFileDig.Filter = selectedSrcProviderType.GetFileSelectDialogFilter();

                if (openFileDig.ShowDialog() == DialogResult.OK)
                {
                    selectedFile = openFileDig.FileName;
                }
            }
            if (!string.IsNullOrEmpty(selectedFile))
            {
                try
                {
                    // A wait form covers creating the provider and loading the source; the finally
                    // block closes it on success and on failure.
                    SplashScreenManager.ShowDefaultWaitForm(ParentForm, true, true, null, "Opening...");
                    // The provider is built and loaded even when the same path is picked again, so
                    // reselecting a file re-reads its data while keeping the mapping tree.
                    this.importMappingGrid.SourceDataProvider = this._GetImportUIDataProvider(selectedSrcProviderType, selectedFile, true);
                    var dataSourceText = Path.GetFileName(selectedFile);
                    // Can not check need or not need to reload, because here could switch from default selection to browse to select.
                    if (!string.Equals(selectedFile, this.buttonEditSource.ToolTip, StringComparison.OrdinalIgnoreCase))
                    {
                        // The ToolTip keeps the full path as the identity of the current source,
                        // while Text shows only the file name. Save, Reload and Show all read the
                        // ToolTip.
                        this.buttonEditSource.ToolTip = selectedFile;
                        // Old mappings are cleared only when both providers exist, because they
                        // name tables of the previous source.
                        if (this.importMappingGrid.TargetDataProvider != null && this.importMappingGrid.SourceDataProvider != null)
                            importMappingGrid.SetTreeData(new List<TableFieldsDefinition>());
                        this.buttonEditSource.Text = dataSourceText;
                        // A new source invalidates any earlier verification.
                        this._UIChanged();
                        // Looks for a sidecar file with the same name and a .pfs extension; for
                        // example, roads.xml becomes roads.pfs. When that file is missing, XML and
                        // ODBC sources show a hint, and other types continue silently.
                        var cfgFileName = Path.ChangeExtension(selectedFile, "pfs");
                        if (!File.Exists(cfgFileName) && importMappingGrid.SourceDataProvider != null)
                        {
                            if (importMappingGrid.SourceDataProvider.ProviderType == DataProviderType.XMLFile)
                            {
                                // Show need set ***.pfs  to map field
                                MessageBox.Show(Resources.Import_XMLFile_CfgPath_Tip, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                            }
                            else if (importMappingGrid.SourceDataProvider.ProviderType == DataProviderType.ODBC)
                            {
                                // Show need table views
                                MessageBox.Show(Resources.Import_ODBC_CfgPath_Tip, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // If the provider fails to build or load, the assignment above never happens
                    // and the previous source provider stays in the grid.
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    SplashScreenManager.CloseForm(false);
                }
            }
        }

        private void dlg_Validating(object sender, FolderBrowserDialogEx.DirectoryArgs e)
        {
            // Marks the selection valid only for an existing directory whose name ends with .gdb,
            // compared case-sensitively. For example, roads.gdb passes, while roads.GDB or a plain
            // folder does not. Otherwise ValidationResult keeps whatever value the dialog gave it.
            if (Directory.Exists(e.SelectedDirectory))
            {
                var attr = File.GetAttributes(e.SelectedDirectory);

                //detect whether its a directory or file
                if ((attr & FileAttributes.Directory) == FileAttributes.Directory && Path.GetFileName(e.SelectedDirectory).EndsWith(".gdb"))
                {
                    e.ValidationResult = true;
                }
            }
        }

        /// <summary>
        /// Handles the ButtonClick event of the buttonEditTarget control.
        /// Selects file.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.ButtonPressedEventArgs"/> instance containing the event data.</param>
        private void buttonEditTarget_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Chooses the target location. A geodatabase is picked as a folder through the shared
            // folder dialog. Any other type uses a save dialog with CheckFileExists off, so the
            // name of a file that does not exist yet can be entered.
            DataProviderType targetProviderType = (DataProviderType)this.comboBoxEditTarget.EditValue;
            string selectedFile = null;
            if (targetProviderType == DataProviderType.Geodatabse)
            {
                if (this._folderBrowserDlg.ShowDialog() == DialogResult.OK)
                {
                    selectedFile = this._folderBrowserDlg.SelectedPath;
                }
            }
            else 
            {
                SaveFileDialog saveFileDig = new SaveFileDialog();
                saveFileDig.Title = Resources.SimpleImportForm_Select_Data_Source;
                saveFileDig.CheckFileExists = false;
                saveFileDig.Filter = ((DataProviderType)this.comboBoxEditTarget.EditValue).GetFileSelectDialogFilter();
                if (saveFileDig.ShowDialog() == DialogResult.OK)
                {
                    selectedFile = saveFileDig.FileName;
                }

            }
            if (!string.IsNullOrEmpty(selectedFile))
            {
                try
                {
                    // The target provider is created with loadSource false, so only its path is
                    // taken and no existing data is read. Unlike source selection, no wait form is
                    // shown.
                    this.importMappingGrid.TargetDataProvider = this._GetImportUIDataProvider((DataProviderType)this.comboBoxEditTarget.EditValue, selectedFile,false);

                    var dataSourceText = Path.GetFileName(selectedFile);
                    
                    // Can not check need or not need to reload, because here could switch from default selection to browse to select.
                    if (!string.Equals(selectedFile, this.buttonEditTarget.ToolTip, StringComparison.OrdinalIgnoreCase))
                    {
                        // Same identity rule as for the source. A different full path clears the
                        // mapping tree when both providers exist and resets the verified state;
                        // the same path keeps the tree.
                        this.buttonEditTarget.ToolTip = selectedFile;
                        if (this.importMappingGrid.TargetDataProvider != null && this.importMappingGrid.SourceDataProvider != null)
                            importMappingGrid.SetTreeData(new List<TableFieldsDefinition>());
                        this.buttonEditTarget.Text = dataSourceText;
                        this._UIChanged();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Verifies the mapping between source and target and shows the result in the notification panel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void barButtonVarify_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Runs two stages: the form's own mapping checks in _UIValidation, then, only if those
            // pass, the Converter's validation over the real source data. Run and Preview become
            // enabled only when the converter validation succeeds. The finally block re-enables
            // Verify and Reload but leaves Run and Preview disabled after any failure.
            if (this.importMappingGrid.TargetDataProvider == null || this.importMappingGrid.SourceDataProvider == null)
            {
                return;
            }
            try
            {
                // The buttons are disabled while checking, so a run, preview or reload cannot
                // start in the middle of validation.
                this.barButtonVarify.Enabled = false;
                this.barButtonRun.Enabled = false;
                this.barButtonUpdate.Enabled = false;
                this.barButtonItemReload.Enabled = false;

                this.Cursor = Cursors.WaitCursor;
                this.richEditControl.ResetText();

                // The raw grid definitions, not the filtered _GetMappings list, feed both the UI
                // checks and the converter.
                List<TableFieldsDefinition> tableFieldsDefs = this.importMappingGrid.GetTableFieldsMappings();

                object oSrcData;
                oSrcData = this.importMappingGrid.SourceDataProvider.DataSource;

                // The attached source provider must still match the source combo. Switching the
                // combo to another file type does not replace the provider, so a mismatch stops
                // here with a message, and the finally block restores the cursor and buttons.
                if (this.importMappingGrid.SourceDataProvider.ProviderType != (DataProviderType)this.comboBoxEditSource.EditValue)
                {
                    // Selected source connection is different to the define in mapping files
                    MessageBox.Show(Resources.ImportForm_SourceFileType_Mismatched, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                    return;
                }

                List<ValidationMessage> converterMsgs;
                List<ValidationMessage> listMsgs;
                if (!this._UIValidation(tableFieldsDefs, out listMsgs))
                {

                    listMsgs.ForEach(_AddNotifyMsg);
                }
                else
                {
                    // The transfer mode is read from the combo even while the combo is disabled,
                    // so the last chosen value applies in every convert mode.
                    TransferMode mode = (TransferMode)comboBoxEditTransferMode.EditValue;
                    // A new converter is built from the grid mappings and the transfer mode on
                    // each click. GeometryEnable follows the engine's rule for the target provider
                    // type name.
                    Converter converter = Converter.CreateConvert(tableFieldsDefs, mode);
                    converter.GeometryEnable = Converter.IsGeoMandatory(this.importMappingGrid.TargetDataProvider.ProviderType.ToString());
                    //Before validation need copy to memory to speed up
                    if (this.importMappingGrid.SourceDataProvider.ProviderType == DataProviderType.ExcelFile)
                    {
                        oSrcData = WeakTypeDataSourceHelpFunctions.CreateCopiedDataSet(oSrcData as DataSet, this.importMappingGrid.SourceDataProvider);
                    }

                    ADataSet src = new ADataSet() { Data = oSrcData };
                    ADataSet target = new ADataSet();
                    // A target provider without a data source leaves the target ADataSet empty.
                    if (this.importMappingGrid.TargetDataProvider.DataSource != null)
                    {
                        target.Data = this.importMappingGrid.TargetDataProvider.DataSource;
                    }
                    if (src.Data != null)
                    {
                        // The row total of all mapped source tables sizes the progress form. Each
                        // TableDataImporting event then calls PerformProgressStep.
                        int totalCount = _CalcTotalImportCount(src, converter);
                        ProgressBarForm.ShowProgressFrom(this, Resources.ImportingProgress_Tips_Veryfing, totalCount, 1, 0);

                        converter.TableDataImporting += converter_TableDataImporting;
                        // On failure the converter's messages are listed as they are. On success
                        // any warnings are listed, and only an empty list shows the Ok_100 image.
                        if (!converter.Validation(src, target, out converterMsgs))
                        {
                            converterMsgs.ForEach(_AddNotifyMsg);
                        }
                        else
                        {

                            this.barButtonRun.Enabled = true;
                            this.barButtonUpdate.Enabled = true;
                            if (this.importMappingGrid.TargetDataProvider != null &&
                                this.importMappingGrid.TargetDataProvider.ProviderType == DataProviderType.ShapeFile)
                            {
                                // A shape file target with more than one mapped table gets a
                                // warning, not an error, so Run stays enabled.
                                if (tableFieldsDefs.Count > 1)
                                {
                                    converterMsgs.Add(new ValidationMessage(MsgPriority.Warning,Resources.SimpleImportForm_ShapeTarget_More1Table));
                                }
                            }
                            if (converterMsgs.Count > 0)
                            {
                                converterMsgs.ForEach(x => _AddNotifyMsg(x));
                            }
                            else
                            {
                                _AddNotifyMsg(Resources.Ok_100);
                                this.richEditControl.Refresh();
                            }
                        }
                    }
                }

                // A trailing line break separates this check's messages from anything appended
                // later.
                this.richEditControl.Document.AppendText("\r\n");
            }
            catch (Exception ex)
            {
                // Any exception becomes a red error entry in the notification panel instead of a
                // dialog.
                _AddNotifyMsg(new ValidationMessage(MsgPriority.Error,ex.Message));
            }
            finally
            {
                this.Cursor = Cursors.Default;
                this.barButtonVarify.Enabled = true;
                this.barButtonItemReload.Enabled = true;
                // Closes the progress form even when validation stopped early or never opened it.
                ProgressBarForm.CloseForm();
            }
            
        }

        /// <summary>
        /// Formats one message into a separate document and colours all its text by priority.
        /// Passed is green, Warning orange and Error red; any other priority keeps the default
        /// colour. The document is then appended to the read-only notification panel. Up to ten
        /// MUIDs follow the message text.
        /// </summary>
        private void _AddNotifyMsg(ValidationMessage msg)
        {
            RichEditDocumentServer msgDocument = new RichEditDocumentServer();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(msg.Message);
            int showCount;

            if (msg.Muids.Count > 0)
            {
                sb.AppendLine("MUIDS:");
                if (msg.Muids.Count > 10)
                {
                    showCount = 10;
                }
                else
                {
                    showCount = msg.Muids.Count;
                }
                // Worked example: MUIDs 5 and 7 give (5, 7). With twelve MUIDs m1 to m12, the loop
                // writes the first ten, each followed by a comma and a space. Trimming removes the
                // final space and comma, then ... and ) are added, giving (m1, ..., m10...).
                string muidsString = "(";
                for (int loop = 0; loop < showCount; loop++)
                {
                    muidsString += msg.Muids[loop] + ", ";
                }
                muidsString = muidsString.Trim().TrimEnd(',');
                if (msg.Muids.Count > 10)
                {
                    muidsString += "...";
                }
                muidsString += ")";

                sb.AppendLine(muidsString);
            }

            msgDocument.Text = sb.ToString();
            DevExpress.XtraRichEdit.API.Native.CharacterProperties cp = msgDocument.Document.BeginUpdateCharacters(msgDocument.Document.Range);
            switch (msg.Priority)
            {
                case MsgPriority.Passed:
                    cp.ForeColor = Color.Green;
                    break;
                case MsgPriority.Warning:
                    cp.ForeColor = Color.Orange;
                    break;
                case MsgPriority.Error:
                    cp.ForeColor = Color.Red;
                    break;
            }
            msgDocument.Document.EndUpdateCharacters(cp);
            richEditControl.Document.AppendDocumentContent(msgDocument.Document.Range);
            // The temporary document server is disposed only after its content has been copied
            // into the panel.
            msgDocument.Dispose();
        }

        /// <summary>
        /// Appends an image to the panel in the same way. Verify uses it for the Ok_100 image when
        /// validation reports nothing.
        /// </summary>
        private void _AddNotifyMsg(Image image)
        {
            RichEditDocumentServer msgDocument = new RichEditDocumentServer();
            msgDocument.Document.BeginUpdate();
            msgDocument.Document.Images.Append(image);
            msgDocument.Document.EndUpdate();

            richEditControl.Document.AppendDocumentContent(msgDocument.Document.Range);
            msgDocument.Dispose();
        }

        /// <summary>
        /// Validation the UI logic;
        /// </summary>
        private bool _UIValidation(List<TableFieldsDefinition> tableFieldsMappings, out List<ValidationMessage> listMsgs)
        {
            // Collects every problem rather than stopping at the first, except for the two global
            // checks, which return at once. Both grid providers must be non-null; Verify, the only
            // caller, checks this first.
            listMsgs = new List<ValidationMessage>();

            string msgStr;
            // 0. Check source and target data is not empty.
            if (string.IsNullOrEmpty(this.buttonEditSource.Text) || string.IsNullOrEmpty(this.buttonEditTarget.Text))
            {
                // "Source or target data is not specified."
                msgStr = string.Format(Resources.SimpleImportForm_Source_or_target_data_is_not_specified);
                listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                return false;
            }

            // Get data provider of the source and target.
            IImportUIDataProvider srcProvider = importMappingGrid.SourceDataProvider;
            // The type comparison below uses the providers actually attached to the grid, which
            // can differ from the combo values.
            IImportUIDataProvider targetProvider = importMappingGrid.TargetDataProvider; ;

            // 1. Check the source and target provider type is not same.
            if (srcProvider.ProviderType == targetProvider.ProviderType)
            {
                // "Source and target provider type must be differnet."
                listMsgs.Add(new ValidationMessage(MsgPriority.Error, Resources.SimpleImportForm_SourceTarget_Provider_Same_Error));
                return false;
            }


            // For each table, a source name is always needed, and a target name unless the target
            // is a shape file. Geodatabase target table names must pass the geodatabase name
            // check.
            foreach (var tableFields in tableFieldsMappings)
            {
                //Source should have data, but target maybe empty
                if (string.IsNullOrEmpty(tableFields.Table.Source) || (targetProvider.ProviderType != DataProviderType.ShapeFile && string.IsNullOrEmpty(tableFields.Table.Target)))
                {
                    listMsgs.Add(new ValidationMessage(MsgPriority.Error, Resources.SimpleImportForm_Source_or_target_empty));
                }
                if (targetProvider.ProviderType == DataProviderType.Geodatabse && !string.IsNullOrEmpty(tableFields.Table.Target))
                {
                    if (!FunctionExtentions.CheckGeodatabaseTableName(tableFields.Table.Target))
                    {
                        listMsgs.Add(new ValidationMessage(MsgPriority.Error, string.Format(Resources.Import_Validation_GeoTableName_Invalid, tableFields.Table.Target)));
                    }
                }

                // 3. Check source table is mapped more than once.
                if (!string.IsNullOrEmpty(tableFields.Table.Source) &&
                    tableFieldsMappings.FindAll(x => x.Table.Source == tableFields.Table.Source).Count > 1)
                {
                    // A source table used by several mappings is reported once. The message is
                    // skipped when an equal one is already listed.
                    msgStr = string.Format(Resources.SimpleImportForm_Source_table_mapped_more_than_once, tableFields.Table.Source);
                    var msg2 = new ValidationMessage(MsgPriority.Error, msgStr);
                    if (!listMsgs.Contains(msg2))
                        listMsgs.Add(msg2);
                }

                // Field name lists are fetched only for named tables. An empty table name gives an
                // empty list, so each named source field of such a table is then reported as
                // missing.
                List<string> srcFields = !string.IsNullOrEmpty(tableFields.Table.Source) ? srcProvider.GetTableFieldNames(tableFields.Table.Source) : new List<string>();
                List<string> targetFields = !string.IsNullOrEmpty(tableFields.Table.Target) ? targetProvider.GetTableFieldNames(tableFields.Table.Target) : new List<string>();

                // Each field needs a target plus either an expression or a source. A field failing
                // that gets one message and skips the remaining checks.
                foreach (FieldMappingDefinition fieldMapping in tableFields.Fields)
                {
                    // 4. Check the field mapping is empty.
                    // Operation in SimpleImportCore needs both source and target for each field.
                    if ((string.IsNullOrEmpty(fieldMapping.Expression) && string.IsNullOrEmpty(fieldMapping.Source))
                        || string.IsNullOrEmpty(fieldMapping.Target))
                    {
                        msgStr = string.Format(Resources.SimpleImportForm_Source_or_target_have_empty_field_mappings, tableFields.Table.Source, tableFields.Table.Target);
                        listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                        continue;
                    }

                    // 5. Check the source file field is mapped more than once.
                    if (!string.IsNullOrEmpty(fieldMapping.Source) && tableFields.Fields.FindAll(x => x.Source == fieldMapping.Source).Count > 1)
                    {
                        msgStr = string.Format(Resources.SimpleImportForm_Source_field_mapped_more_than_once, fieldMapping.Source, tableFields.Table.Source);
                        var msg2 = new ValidationMessage(MsgPriority.Error, msgStr);
                        if (!listMsgs.Contains(msg2))
                            listMsgs.Add(msg2);
                    }

                    // 7. Check the source file fields is exist or not.
                    if (!string.IsNullOrEmpty(fieldMapping.Source) && srcFields.Find(x => x == fieldMapping.Source) == null)
                    {
                        msgStr = string.Format(Resources.SimpleImportForm_Source_field_does_not_exist, fieldMapping.Source, tableFields.Table.Source);
                        listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                    }

                    // 6. Check the target file field is mapped more than once.
                    if (!string.IsNullOrEmpty(fieldMapping.Target) && tableFields.Fields.FindAll(x => x.Target == fieldMapping.Target).Count > 1)
                    {
                        msgStr = string.Format(Resources.SimpleImportForm_Target_field_mapped_more_than_once, fieldMapping.Target, tableFields.Table.Target);
                        var msg2 = new ValidationMessage(MsgPriority.Error, msgStr);
                        if (!listMsgs.Contains(msg2))
                            listMsgs.Add(msg2);
                    }

                    // 8. Check the target file fields is exist or not in Amelia db.
                    if (!string.IsNullOrEmpty(fieldMapping.Target))
                    {
                        // If the target fields is user defined, don't need to check.
                        if (targetProvider.DataSource is IDataTableContainer)
                        {
                            // Existence is checked only for a database-backed target. For file
                            // targets, any target field name is accepted at this point.
                            if (targetFields.Find(x => x == fieldMapping.Target) == null)
                            {
                                msgStr = string.Format(Resources.SimpleImportForm_Target_field_does_not_exist, fieldMapping.Target, tableFields.Table.Target);
                                listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                            }
                        }

                        // 9. Check the field length need shor than 10 when the import data is Shapefile.
                        if (targetProvider.ProviderType == DataProviderType.ShapeFile && fieldMapping.Target.Length > 10)
                        {
                            // Example: STREETNAME has ten characters and passes, while STREETNAME1
                            // has eleven and is rejected.
                            msgStr = string.Format(Resources.ImportForm_ShapeFile_TargetAttribute_Error, tableFields.Table.Target, fieldMapping.Target);
                            listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                        }

                        // 10. Check the filed cant contain \ for ODBC && Geodatabase
                        if (targetProvider.ProviderType == DataProviderType.ODBC || targetProvider.ProviderType == DataProviderType.Geodatabse)
                        {
                            if (!FunctionExtentions.CheckODBCColumnName(fieldMapping.Target))
                            {
                                msgStr = string.Format(Resources.ImportForm_ODBCColumn_InvalidCharacter, fieldMapping.Target, tableFields.Table.Target);
                                listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                            }
                        }
                    }
                }

                // 11. Need MUID as the Target.
                if (targetProvider.DataSource is IDataTableContainer)
                {
                    // The key field is the first field flagged IsKey, or failing that the first
                    // field whose target is muid in any letter case. Without a key field, an error
                    // arises only when the source table has a muid column. With a key field, its
                    // target must be muid.
                    var primaryKeyField = tableFields.Fields.Find(x => x.IsKey) ?? tableFields.Fields.Find(x => string.Equals(x.Target, "muid", StringComparison.OrdinalIgnoreCase));
                    // 11.1 Check the target file must be MUID to make it as primary key.
                    if (primaryKeyField == null)
                    {
                        //check source has muid or not,if has then offer error msgs
                        var srcMuidField = srcFields.Find(x => x.Equals("muid", StringComparison.OrdinalIgnoreCase));
                        if (srcMuidField != null)
                        {
                            msgStr = string.Format(Resources.SimpleImportForm_Muid_Mapping_Error, srcMuidField, 0);
                            listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                        }
                    }
                    else if (!string.Equals(primaryKeyField.Target, "muid", StringComparison.OrdinalIgnoreCase))
                    {
                        msgStr = string.Format(Resources.SimpleImportForm_Primary_key_of_target_table_must_be_MUID, tableFields.Table.Target);
                        listMsgs.Add(new ValidationMessage(MsgPriority.Error, msgStr));
                    }
                }
            }

            // Warnings and passed messages do not affect the result.
            return listMsgs.FindAll(x => x.Priority == MsgPriority.Error).Count == 0;
        }

        /// <summary>
        /// Update and show the mapping result between the source file and Amelia database.
        /// If any data is beening errors, bring some notifications in the right/bottom panel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void barButtonUpdate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Converts a sample of the source into the target shape and shows it in the grid,
            // using PreviewMode SourceSample and CountLimit 3. Button states are not touched here,
            // so a preview can be repeated.
            if (this.importMappingGrid.TargetDataProvider == null || this.importMappingGrid.SourceDataProvider == null)
            {
                return;
            }
            var tableFieldsDefs = this.importMappingGrid.GetTableFieldsMappings();

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.richEditControl.ResetText();
                this.importMappingGrid.GetTableFieldsMappings();

                TransferMode mode = (TransferMode)comboBoxEditTransferMode.EditValue;
                    
                Converter converter = Converter.CreateConvert(tableFieldsDefs, mode);
                converter.GeometryEnable = Converter.IsGeoMandatory(this.importMappingGrid.TargetDataProvider.ProviderType.ToString());
                converter.PreviewMode = Converter.PreviewModeEnum.SourceSample;
                converter.CountLimit = 3;

                object targetSchema = null;
                object oSrcData = null;

                // For a database target, both sides become preview schemas built from the
                // converter. Any other target converts the source provider's own data into an
                // empty target set.
                if (importMappingGrid.TargetDataProvider.DataSource is IDataTableContainer)
                {
                    // For amelia database target
                    targetSchema = importMappingGrid.TargetDataProvider.CreatePreviewDatasetSchema(converter);
                    oSrcData = importMappingGrid.SourceDataProvider.CreatePreviewDatasetSchema(converter);
                }
                else
                {
                    // For other target: Excel? ShapeFile? CAD?
                    oSrcData = this.importMappingGrid.SourceDataProvider.DataSource;
                }
                if (oSrcData != null)
                {
                    //Before validation need copy to memory to speed up
                    if (this.importMappingGrid.SourceDataProvider.ProviderType == DataProviderType.ExcelFile)
                    {
                        oSrcData = WeakTypeDataSourceHelpFunctions.CreateCopiedDataSet(oSrcData as DataSet, this.importMappingGrid.SourceDataProvider);
                    }

                    ADataSet src = new ADataSet() { Data = oSrcData };
                    ADataSet target = new ADataSet() { Data = targetSchema };
                    // A set whose data is null is swapped for a fresh empty ADataSet before
                    // converting.
                    if (target.Data == null)
                    {
                        target = new ADataSet();
                    }

                    converter.Convert(src, target, mode);

                    // Field coding.
                    this.importMappingGrid.TargetDataProvider.FieldCodeDataSet(target.Data as System.Data.DataSet);

                    // Field coding is applied to the converted dataset before the grid shows the
                    // preview.
                    this.importMappingGrid.Preview(tableFieldsDefs, target.Data as System.Data.DataSet);
                }
                // The finished message is added even when there was no source data to preview.
                _AddNotifyMsg(new ValidationMessage(MsgPriority.Passed, Resources.SimpleImportForm_Updating_has_finished));
            }
            catch (Exception ex)
            {
                _AddNotifyMsg(new ValidationMessage(MsgPriority.Error,ex.Message));
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        /// <summary>
        /// Sums the rows of each mapping group's source table, read from a DataSet or from a
        /// database container. Tables that are not found add nothing, and any other data type gives
        /// 0. Example: groups reading tables of 120 and 30 rows give 150, which becomes the
        /// progress total.
        /// </summary>
        private int _CalcTotalImportCount(ADataSet ds,Converter coverter)
        {
            int count = 0;
            if (ds.Data is DataSet)
            {
                foreach (MappingGroup mappingGroup in coverter.MappingGroups)
                {
                    var table = (ds.Data as DataSet).Tables[mappingGroup.SourceTableName];
                    if (table != null)
                    {
                        count += table.Rows.Count;
                    }
                }
            }
            else if (ds.Data is IDataTableContainer)
            {
                foreach (MappingGroup mappingGroup in coverter.MappingGroups)
                {
                    IMUTable mu = (ds.Data as IDataTableContainer).GetCSTable(mappingGroup.SourceTableName);
                    if (mu != null)
                    {
                        // For the database, the count comes from the data source's row query
                        // rather than a loaded table; GetCSTable only serves as an existence
                        // check.
                        count += (int)(ds.Data as IDataTableContainer).DataSource.GetNumberOfRows(mappingGroup.SourceTableName, null);
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Run the import based on the mapping and settings of transfer mode; bring some notifications in the bottom panel.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void barButtonRun_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Writes the conversion into the target. A database target receives rows through the
            // converter and triggers a DataBaseChanged event, while any other target is written by
            // its provider's Save. All four action buttons are disabled during the run and
            // re-enabled in the finally block on every exit, including when the user declines the
            // prompt.
            if (this.importMappingGrid.TargetDataProvider == null || this.importMappingGrid.SourceDataProvider == null)
            {
                return;
            }

            try
            {
                this.barButtonRun.Enabled = false;
                this.barButtonVarify.Enabled = false;
                this.barButtonUpdate.Enabled = false;
                this.barButtonItemReload.Enabled = false;

                this.Cursor = Cursors.WaitCursor;
                this.richEditControl.ResetText();

                List<TableFieldsDefinition> tableFieldsDefs = this.importMappingGrid.GetTableFieldsMappings();
                TransferMode mode = (TransferMode)comboBoxEditTransferMode.EditValue;

                Converter converter = Converter.CreateConvert(tableFieldsDefs, mode);
                converter.GeometryEnable = Converter.IsGeoMandatory(this.importMappingGrid.TargetDataProvider.ProviderType.ToString());
                if (this.importMappingGrid.TargetDataProvider != null &&
                    this.importMappingGrid.TargetDataProvider.DataSource is IDataTableContainer)
                {
                    // Prompt user for choose to update the target table anyway.
                    var noPrimaryKeyMappings = converter.MappingGroups.FindAll(x => x.PrimaryMapping == null);
                    if (noPrimaryKeyMappings.Count > 0)
                    {
                        System.Text.StringBuilder sb = new StringBuilder();
                        noPrimaryKeyMappings.ForEach(x =>
                            {
                                sb.Append("(" + x.SourceTableName + ", " + x.TargetTableName + ") ");
                            });
                        if (
                            MessageBox.Show(
                                string.Format(Resources.SimpleImportForm_NotSetPrimaryKey_Tip, sb.ToString().TrimEnd()),
                                Resources.Import_Amelia_Caption,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Information) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }
                



                ADataSet src = new ADataSet();

                object oSrcData;
                // Loading the source is logged through the converter's tracer under the General
                // category.
                using (Tracer tracer = converter.Tracer.StartTrace("General"))
                {
                    converter.Tracer.LogWriter.Write("Loading source file...", "General");

                    oSrcData = this.importMappingGrid.SourceDataProvider.DataSource;
                    if (this.importMappingGrid.SourceDataProvider.ProviderType == DataProviderType.ExcelFile)
                    {
                        oSrcData = WeakTypeDataSourceHelpFunctions.CreateCopiedDataSet(oSrcData as DataSet, this.importMappingGrid.SourceDataProvider);
                    }
                    src.Data = oSrcData;
                }

                ADataSet target = new ADataSet();
                if (this.importMappingGrid.TargetDataProvider.DataSource != null)
                {
                    target.Data = this.importMappingGrid.TargetDataProvider.DataSource;
                }

                if (src.Data != null)
                {
                    // Progress is sized the same way as in Verify. CloseForm runs right after
                    // Convert and again in the finally block.
                    int totalCount = _CalcTotalImportCount(src, converter);
                    ProgressBarForm.ShowProgressFrom(this, Resources.ImportForm_Importing, totalCount, 1, 0);
                    converter.TableDataImporting += converter_TableDataImporting;
                    converter.Convert(src, target, mode);
                    ProgressBarForm.CloseForm();
                    // A database container target is finished by firing the change event. Any
                    // other target must be saved explicitly through its provider.
                    if (target.Data is IDataTableContainer)
                    {
                        // The database kind reported with DataBaseChanged depends on the
                        // container's data source interface: PostgreSQL, SpatiaLite, or Unknown
                        // otherwise.
                        DBTypes dbType = DBTypes.Unknown;
                        var dataTableContainer = target.Data as IDataTableContainer;
                        if (dataTableContainer.DataSource is IDataSourcePostGIS)
                            dbType = DBTypes.PostgreSQL;
                        else if (dataTableContainer.DataSource is IDataSourceSpatiaLite)
                            dbType = DBTypes.SpatiaLite;
                        //bcz iDatasource no dbnane，while the DBchanged eventarg need，so choice the dbname from pg or splite
                        _presenter.WorkItem.EventTopics["DataBaseChanged"].Fire(this, new DbChangeEventArgs(dbType,InvokeReason.Write), _presenter.WorkItem, PublicationScope.Global);
                        // After the change event, one passed message per mapping group reports the
                        // target table, its transfer mode and the affected row count.
                        foreach (var item in converter.MappingGroups)
                        {
                             _AddNotifyMsg(new ValidationMessage(MsgPriority.Passed,
                                    string.Format(Resources.TargetTable_EffectedCount, item.TargetTableName, item.TransferMode,
                                        item.EffectedImportedDataCount)));
                        }
                    }
                    else
                        this.importMappingGrid.TargetDataProvider.Save(target.Data as DataSet);
                }
                else
                {
                    // With no source data the run ends without the finished message; the finally
                    // block still restores the buttons.
                    return;
                }
                _AddNotifyMsg(new ValidationMessage(MsgPriority.Passed, Resources.SimpleImportForm_Importing_has_finished));
            }
            catch (Exception ex)
            {
                _AddNotifyMsg(new ValidationMessage(MsgPriority.Error, ex.Message));
            }
            finally
            {
                this.Cursor = Cursors.Default;
                this.barButtonUpdate.Enabled = true;
                this.barButtonVarify.Enabled = true;
                this.barButtonRun.Enabled = true;
                this.barButtonItemReload.Enabled = true;
                ProgressBarForm.CloseForm();
            }
        }

        /// <summary>
        /// Advances the progress form one step per event, labelled with the source table name; both
        /// Verify and Run subscribe it.
        /// </summary>
        void converter_TableDataImporting(object sender, MappingGroupRowDataImportedEventArgs e)
        {
            ProgressBarForm.PerformProgressStep(e.SrcTableName);
        }

        private void buttonEditDataSource_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void importMappingGrid_UIChanged(object sender, EventArgs e)
        {
            _UIChanged();
        }

        /// <summary>
        /// Resets the form to the unverified state: Run and Preview are disabled and the
        /// notification panel is emptied. Changes to source, target, provider types and grid
        /// mappings all pass through here.
        /// </summary>
        private void _UIChanged()
        {
            this.barButtonRun.Enabled = false;
            this.barButtonUpdate.Enabled = false;
            this.richEditControl.ResetText();
            this.richEditControl.Refresh();
        }
        /// <summary>
        /// Stretches the notification group down to the grid's height: height = grid height - group
        /// top - 3. For example, a 551 pixel grid with the group at y 290 gives 258.
        /// </summary>
        private void SimpleImportForm_Resize(object sender, EventArgs e)
        {
            Point pos =this.groupControlNotification.Location;
            int height = this.importMappingGrid.Height - pos.Y;
            Size size = new Size(this.groupControlNotification.Size.Width, height-3);
            this.groupControlNotification.Size = size;

        }

        #endregion
        #region Amelia Data operation
        /// <summary>
        /// Show Source table in Grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void simpleButtonShow_Click(object sender, EventArgs e)
        {
            // Uses the full path kept in the ToolTip. A folder path is accepted as well, so
            // geodatabase sources can be shown.
            string sourcePath = buttonEditSource.ToolTip;
            if (string.IsNullOrEmpty(sourcePath))
            {
                MessageBox.Show(Resources.ImportForm_FileName_Need, Resources.Import_Amelia_Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!File.Exists(sourcePath)&&!Directory.Exists(sourcePath))
            {
                MessageBox.Show(string.Format(Resources.SimpleImportForm_File_does_not_exist, sourcePath), Resources.Import_Amelia_Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // Only a DataSet source with at least one row in some table is shown. Anything
                // else, including a database source, raises the invalid-file message through the
                // catch block.
                var ds = this.importMappingGrid.SourceDataProvider?.DataSource as System.Data.DataSet;
                if (ds == null)
                {
                    throw new Exception(Resources.ImportForm_SelectedFile_Invalid);
                }

                bool sourceHasRows = false;
                foreach (DataTable table in ds.Tables)
                {
                    if (table.Rows.Count > 0)
                    {
                        sourceHasRows = true;
                        break;
                    }
                }

                if (!sourceHasRows)
                {
                    throw new Exception(Resources.ImportForm_SelectedFile_Invalid);
                }

                FormShowSource f = new FormShowSource();
                f.SetData(ds);
                // Shown modeless with this control as owner, so the import form stays usable while
                // the rows are displayed.
                f.Show(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region Save And Load

        //xml serializable class
        [Serializable]
        public class SimpleUIDataForSerialization
        {
            /// <summary>
            /// Holds one saved import setup for XmlSerializer. Paths, provider types and mode are
            /// stored as the attributes named below, and the table mappings as child elements. The
            /// constructor starts with an empty mapping list, so a file without mappings loads as
            /// empty.
            /// </summary>
            public SimpleUIDataForSerialization()
            {
                TableFields=new List<TableFieldsDefinition>();
            }
            [XmlAttribute("src_file")]
            public string SrcFilePath { get; set; }
            [XmlAttribute("src_provider_type")]
            public DataProviderType SrcFileType { get; set; }
            [XmlAttribute("target_file")]
            public string TargetFilePath { get; set; }
            [XmlAttribute("target_provider_type")]
            public DataProviderType TargetFileType { get; set; }
            [XmlAttribute("mode")]
            public TransferMode Mode { get; set; }
            public List<TableFieldsDefinition> TableFields { get; set; }
        }

        /// <summary>
        /// Writes the current setup. The paths come from the button ToolTips, so they are full
        /// paths, or the database name for a database side. The grid definitions are stored
        /// unfiltered, unlike the _GetMappings list.
        /// </summary>
        private void barButtonSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SaveFileDialog saveFileDig = new SaveFileDialog();
            saveFileDig.DefaultExt = "xml";
            saveFileDig.Filter = "XML file(*.xml)|*.xml";
            saveFileDig.OverwritePrompt = true;
            if (saveFileDig.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string path = saveFileDig.FileName;

                    SimpleUIDataForSerialization uiSerial=new SimpleUIDataForSerialization();
                    uiSerial.SrcFilePath = this.buttonEditSource.ToolTip;
                    uiSerial.TargetFilePath = this.buttonEditTarget.ToolTip;
                    uiSerial.SrcFileType = (DataProviderType)this.comboBoxEditSource.EditValue;
                    uiSerial.TargetFileType = (DataProviderType)this.comboBoxEditTarget.EditValue;
                    uiSerial.Mode = (TransferMode)this.comboBoxEditTransferMode.EditValue;
                    uiSerial.TableFields = this.importMappingGrid.GetTableFieldsMappings();

                    // An existing file is replaced after the overwrite prompt. Errors such as an
                    // unwritable path appear in a message box.
                    using (var sw = new StreamWriter(path))
                    {
                        var xs = new XmlSerializer(typeof(SimpleUIDataForSerialization));
                        xs.Serialize(sw, uiSerial);
                        sw.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Restores a saved setup. The combo values are set first, because their change handler
        /// resets the box text and tooltip and may attach a database provider. The saved text,
        /// paths and providers are applied afterwards so that handler does not overwrite them.
        /// </summary>
        private void barButtonLoad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDlg = new OpenFileDialog();
                openFileDlg.DefaultExt = "xml";
                openFileDlg.CheckFileExists = true;
                openFileDlg.CheckPathExists = true;
                openFileDlg.Filter = "XML file(*.xml)|*.xml";
                openFileDlg.Multiselect = false;
                if (openFileDlg.ShowDialog() == DialogResult.OK)
                {
                    string path = openFileDlg.FileName;
                    if (!File.Exists(path))
                    {
                        return;
                    }
                    this.Cursor = Cursors.WaitCursor;
                    SimpleUIDataForSerialization uiSerial;
                    // The reader refuses DTDs and resolves no external resources while the setup
                    // file is read.
                    using (var sr = new StreamReader(path))
                    using (var xmlReader = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                    {
                        var xs = new XmlSerializer(typeof(SimpleUIDataForSerialization));
                        uiSerial = xs.Deserialize(xmlReader) as SimpleUIDataForSerialization;
                        sr.Close();
                    }

                    if (uiSerial != null)
                    {
                        this.comboBoxEditSource.EditValue = uiSerial.SrcFileType;
                        this.comboBoxEditTarget.EditValue = uiSerial.TargetFileType;
                        this.comboBoxEditTransferMode.EditValue = uiSerial.Mode;

                        this.buttonEditSource.ToolTip = uiSerial.SrcFilePath;
                        // A database side shows the current database name instead of the saved
                        // file name.
                        this.buttonEditSource.Text = (uiSerial.SrcFileType == DataProviderType.AmeliaDB ? _currentDbName : Path.GetFileName(uiSerial.SrcFilePath));
                        this.buttonEditTarget.ToolTip = uiSerial.TargetFilePath;
                        this.buttonEditTarget.Text = (uiSerial.TargetFileType == DataProviderType.AmeliaDB ? _currentDbName : Path.GetFileName(uiSerial.TargetFilePath));

                        // The source is loaded at once, while the target is opened without reading
                        // data, as when it is chosen by hand.
                        this.importMappingGrid.SourceDataProvider = this._GetImportUIDataProvider(uiSerial.SrcFileType, uiSerial.SrcFilePath);
                        this.importMappingGrid.TargetDataProvider = this._GetImportUIDataProvider(uiSerial.TargetFileType, uiSerial.TargetFilePath,false);

                        // The convert mode is applied to the grid before the saved mappings, so
                        // the tree is filled under the matching mode.
                        var convertMode = _GetConvertMode();
                        importMappingGrid.ChangeConvertMode(convertMode);
                        this.importMappingGrid.SetTreeData(uiSerial.TableFields);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// After confirmation, empties the grid mappings and drops the file-based sides. A side set
        /// to AmeliaDB keeps its database provider and name.
        /// </summary>
        private void barButtonItemClear_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var userConfirmResult = MessageBox.Show(Resources.Import_Clear_Promp, Resources.Import_Amelia_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (userConfirmResult != DialogResult.Yes)
            {
                //Cancel clear operation
                return;
            }

            this.importMappingGrid.Clear();
            bool isAmeliaDBForTarget = (DataProviderType)comboBoxEditTarget.EditValue == DataProviderType.AmeliaDB;
            if (!isAmeliaDBForTarget)
            {
                this.buttonEditTarget.ToolTip = null;
                this.buttonEditTarget.Text = null;
                this.importMappingGrid.TargetDataProvider = null;
            }
            bool isAmeliaDBForSource = (DataProviderType)comboBoxEditSource.EditValue == DataProviderType.AmeliaDB;
            if (!isAmeliaDBForSource)
            {
                this.buttonEditSource.Text = null;
                this.buttonEditSource.ToolTip = null;
                this.importMappingGrid.SourceDataProvider = null;
            }
            this._UIChanged();
        }

        /// <summary>
        /// Rebuilds and reloads the source provider from the stored full path and the current
        /// source type, picking up changes made to the file since it was opened. This handler
        /// itself neither clears the mapping tree nor calls _UIChanged.
        /// </summary>
        private void barButtonItemReload_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                IImportUIDataProvider sourceProvider = this._GetImportUIDataProvider((DataProviderType)comboBoxEditSource.EditValue, buttonEditSource.ToolTip);
                this.importMappingGrid.SourceDataProvider = sourceProvider;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shared by both provider combos and told apart by sender. Choosing AmeliaDB attaches a
        /// fresh database provider to that side, disables its path box and shows the database name.
        /// Choosing a file type clears the box text and tooltip and enables the box, but keeps the
        /// grid's existing provider until a new path is picked.
        /// </summary>
        private void comboBoxEdit_EditValueChanged(object sender, EventArgs e)
        {
            bool isSetToAmeliaDB = (DataProviderType)(sender as DevExpress.XtraEditors.LookUpEdit).EditValue == DataProviderType.AmeliaDB;
            if (sender == this.comboBoxEditTarget)
            {
                this.buttonEditTarget.Enabled = !isSetToAmeliaDB;
                if (isSetToAmeliaDB)
                {
                    var db = new AmeliaDatabaseDataProvider(_presenter.WorkItem.Services.Get<IDataTableContainer>());
                    this.importMappingGrid.TargetDataProvider = db;
                }
                // The tooltip is also set to the database name, so Save stores that name as the
                // path for a database side.
                this.buttonEditTarget.Text = isSetToAmeliaDB ? _currentDbName : null;
                this.buttonEditTarget.ToolTip = isSetToAmeliaDB ? _currentDbName : null;
            }
            else
            {
                this.buttonEditSource.Enabled = !isSetToAmeliaDB;
                if (isSetToAmeliaDB)
                {
                    var db = new AmeliaDatabaseDataProvider(_presenter.WorkItem.Services.Get<IDataTableContainer>());
                    this.importMappingGrid.SourceDataProvider = db;
                }
                this.buttonEditSource.Text = isSetToAmeliaDB?_currentDbName:null;
                this.buttonEditSource.ToolTip = isSetToAmeliaDB ? _currentDbName : null;

                // Showing source rows applies only to file sources.
                this.simpleButtonShow.Enabled = !isSetToAmeliaDB;
            }

            // The transfer mode combo is usable only for TableToMultiTables, that is, a database
            // target.
            var convertMode = _GetConvertMode();
            this.comboBoxEditTransferMode.Enabled = convertMode == ConvertMode.TableToMultiTables;
            importMappingGrid.ChangeConvertMode(convertMode);
            this._UIChanged();
        }

        /// <summary>
        /// Cancels a choice that would give source and target the same provider type, for example
        /// ExcelFile as the target while the source is ExcelFile. A message is shown, and the combo
        /// keeps its old value.
        /// </summary>
        private void comboBoxEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            DevExpress.XtraEditors.LookUpEdit edit = sender as DevExpress.XtraEditors.LookUpEdit;
            bool validOptions=true;
            if (edit == this.comboBoxEditTarget)
            {
                if (Equals(this.comboBoxEditSource.EditValue, e.NewValue))
                {
                    validOptions = false;
                }
            }
            else
            {
                if (Equals(this.comboBoxEditTarget.EditValue, e.NewValue))
                {
                    validOptions = false;
                }
            }
            if (!validOptions)
            {
                MessageBox.Show("Target and source can not be same type.", Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                e.Cancel = true;
            }
        }
    }
}
