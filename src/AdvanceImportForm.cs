/*
 * Keeps two child editors in step and drives verification, conversion, preview and persistence
 * from the toolbar. The job editor (left) and section editor (right) raise events, and the
 * handlers here mirror those edits into an ordered job-to-sections map and a per-job cache of
 * source data providers. Verify runs the input checks first and then the converter checks, writes
 * a temp error log, and only on success enables Run. Any later edit disables Run again, so Run and
 * Target preview always follow a fresh Verify. Run and preview build one Converter per job, size
 * the progress bar from the source row counts, convert, and then either save the target through
 * its provider or announce a database change. Save and Load round-trip the job map through the
 * nested XML types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Infrastructure.Interface;
using LANNOLOR.Amelia.Infrastructure.Interface.Enum;
using LANNOLOR.Amelia.Navigator.Interface.Services;
using LANNOLOR.Amelia.ProjectNodeData.Interface;
using LANNOLOR.Amelia.SharedComponents.Forms;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using LANNOLOR.Amelia.Tools.ImportUI.UserControls;
using DevExpress.XtraBars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    /// <summary>
    /// Smart part view backed by AdvanceImportFormPresenter, which the container injects through
    /// the Presenter setter and whose WorkItem supplies the setup accessor, the table container and
    /// event topics. Instance state is the job/section map, the source provider cache and the
    /// enabled state of Run, which doubles as the "verified and unchanged" flag.
    /// </summary>
    [SmartPart]
    public class AdvanceImportForm : UserControl, IAdvanceImportForm, ISmartPartInfoProvider
    {
        /// <summary>
        /// Set only through the Presenter setter; OnLoad, provider creation, Run and the
        /// database-changed event all dereference it, so it must be injected before the control
        /// loads.
        /// </summary>
        private AdvanceImportFormPresenter _presenter;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Enumeration order of this map is the order jobs are verified, run and saved. Each list
        /// is the same instance handed to the section editor, so in-place edits here and there are
        /// shared.
        /// </summary>
        private OrderaleDictionary<JobConfiguration, List<SectionConfiguration>> _jobSections = new OrderaleDictionary<JobConfiguration, List<SectionConfiguration>>(); //job 与 表映射的断定关系 1.I->N


        /// <summary>
        /// Keyed by the same JobConfiguration instances as the job map; a value can be null when no
        /// provider could be built for the job's source type.
        /// </summary>
        readonly Dictionary<JobConfiguration, IImportUIDataProvider> _importSrcDataCache = new Dictionary<JobConfiguration, IImportUIDataProvider>();//所有的data

        /// <summary>
        /// Captions are reassigned from resources after InitializeComponent so that the designer's
        /// literal captions are replaced by localized text.
        /// </summary>
        public AdvanceImportForm()
        {
            InitializeComponent();

            jobConfigControl1.JobSourceChanged += jobConfigControl1_JobSourceChanged;
            jobConfigControl1.JobConfigurationChanged += jobConfigControl1_JobConfigurationChanged;
            jobConfigControl1.UIChanged += jobConfigControl1_UIChanged;
            jobConfigControl1.JobConvertModeChanged += jobConfigControl1_JobConvertModeChanged;

            tableConfigControl1.JobSectionChanged += tableConfigControl1_JobSectionChanged;
            tableConfigControl1.UIChanged += tableConfigControl1_UIChanged;

            bar1.Text = Resources.AdvanceImportForm_Tools;
            barButtonLoad.Caption = Resources.AdvanceImportForm_Load;
            barButtonCheck.Caption = Resources.AdvanceImportForm_Check;
            barButtonSave.Caption = Resources.AdvanceImportForm_Save;
            barButtonRun.Caption = Resources.AdvanceImportForm_Run;
            barButtonReport.Caption = Resources.AdvanceImportForm_Report;
            bar3.Text = Resources.AdvanceImportForm_Status_bar;
        }

        /// <summary>
        /// Any edit in the section editor invalidates the last Verify result, so Run must be
        /// re-earned by verifying again.
        /// </summary>
        void tableConfigControl1_UIChanged(object sender, EventArgs e)
        {
            barButtonRun.Enabled = false;
        }

        /// <summary>
        /// Same invalidation rule for edits in the job editor.
        /// </summary>
        void jobConfigControl1_UIChanged(object sender, EventArgs e)
        {
            barButtonRun.Enabled = false;
        }

        /// <summary>
        /// Replays the section editor's list change on the active job's list so both keep the same
        /// order, which the converter later uses. Example with [A,B,C]: MoveUp on B finds index 1,
        /// removes B to give [A,C], inserts at 0 to give [B,A,C]; MoveDown on B inserts at 2 to
        /// give [A,C,B]; MoveBottom removes first, so inserting at Count appends.
        /// </summary>
        void tableConfigControl1_JobSectionChanged(object sender, Amelia.Tools.ImportUI.UserControls.SectionChangedArgs e)
        {
            JobConfiguration curJob = jobConfigControl1.GetActiveJobConfiguration();
            // With no active job there is no list to update, and Run is left as it was.
            if (curJob == null)
                return;
            // A job not present in the map is ignored, so the event has no effect and Run stays
            // enabled if it was.
            if (_jobSections.ContainsKey(curJob))
            {
                switch (e.Action)
                {
                    case NodeChangedAction.Add:
                    case NodeChangedAction.Insert:
                        _jobSections[curJob].Add(e.ChangedSection);
                        break;
                    case NodeChangedAction.Remove:
                        _jobSections[curJob].Remove(e.ChangedSection);
                        break;
                    case NodeChangedAction.MoveTop:
                        {
                            _jobSections[curJob].Remove(e.ChangedSection);
                            _jobSections[curJob].Insert(0, e.ChangedSection); 
                        }
                        break;
                    case NodeChangedAction.MoveUp:
                        {
                            var index = _jobSections[curJob].IndexOf(e.ChangedSection);
                            _jobSections[curJob].Remove(e.ChangedSection);
                            _jobSections[curJob].Insert(index - 1, e.ChangedSection);
                        }
                        break;
                    case NodeChangedAction.MoveDown:
                        {
                            var index = _jobSections[curJob].IndexOf(e.ChangedSection);
                            _jobSections[curJob].Remove(e.ChangedSection);
                            _jobSections[curJob].Insert(index + 1, e.ChangedSection);
                        }
                        break;
                    case NodeChangedAction.MoveBottom:
                        {
                            _jobSections[curJob].Remove(e.ChangedSection);
                            _jobSections[curJob].Insert(_jobSections[curJob].Count, e.ChangedSection);
                        }
                        break;
                }
                

                barButtonRun.Enabled = false;
            }  
        }
        /// <summary>
        /// Builds a new, uncached provider from the job's Source or Target path, choosing the
        /// provider type from SourceType or TargetType. The isSource flag doubles as loadSource,
        /// so target providers are constructed without reading their file. Returns null when the
        /// job is null, the property is missing, or the type is not handled by the factory.
        /// </summary>
        private IImportUIDataProvider _GetConfigurationDataProvider(JobConfiguration configuration,bool isSource)
        {
            if (configuration != null)
            {
                var type = _GetCurrentProviderType(configuration,isSource);
                JobPropertyValue jp;
                if (isSource)
                    jp = configuration["Source"];
                else
                    jp = configuration["Target"];
                if (jp != null)
                {
                    return _GetImportDataProvider(type, jp.Value, isSource);
                }

            }
            return null;
        }

        /// <summary>
        /// A cache hit returns the stored provider, which may be null. A miss builds and loads a
        /// fresh source provider without storing it, so repeated misses reload the source each
        /// time.
        /// </summary>
        private IImportUIDataProvider _GetConfigurationUISrcDataProviderFromCache(JobConfiguration configuration)
        {
            if (configuration == null)
                return null;
            if (_importSrcDataCache.ContainsKey(configuration))
            {
                return _importSrcDataCache[configuration];
            }
            else
                return _GetConfigurationDataProvider(configuration,true);
        }

        /// <summary>
        /// Keeps the job map and the cache in step with the job editor's list. Add and Insert both
        /// append a new empty section list, so map order follows Add order rather than the insert
        /// position. The cache is seeded with a provider loaded from whatever Source the new job
        /// already has. Dictionary.Add throws if the same job instance is added twice.
        /// </summary>
        void jobConfigControl1_JobConfigurationChanged(object sender, JobChangedArgs e)
        {
            switch (e.Action)
            {
                case NodeChangedAction.Add:
                case NodeChangedAction.Insert:
                    _jobSections.Add(e.JobChanged, new List<SectionConfiguration>());
                    if (!_importSrcDataCache.ContainsKey(e.JobChanged))
                    {
                        _importSrcDataCache.Add(e.JobChanged, _GetConfigurationDataProvider(e.JobChanged,true));
                    }
                    break;
                case NodeChangedAction.Remove:
                    if (_importSrcDataCache.ContainsKey(e.JobChanged))
                    {
                        _jobSections.Remove(e.JobChanged);
                        _importSrcDataCache.Remove(e.JobChanged);
                    }
                    break;
                // The move cases hand reordering to the map so that run and save order follow the
                // job editor's order.
                case NodeChangedAction.MoveTop:
                    _jobSections.MoveTop(e.JobChanged);
                    break;
                case NodeChangedAction.MoveUp:
                    _jobSections.MoveUp(e.JobChanged); 
                    break;
                case NodeChangedAction.MoveDown:
                    _jobSections.MoveDown(e.JobChanged); 
                    break;
                case NodeChangedAction.MoveBottom:
                    _jobSections.MoveBottom(e.JobChanged);
                    break;
            }
            barButtonRun.Enabled = false;
        }

        /// <summary>
        /// Runs when the user picks a new source path. It loads a provider for the active job,
        /// replaces that job's cache entry (null included), and hands the provider to the section
        /// editor so its column pickers reflect the new source. The wait form stays up during
        /// loading, and CloseForm runs in finally so an exception from LoadSource does not leave it
        /// open.
        /// </summary>
        void jobConfigControl1_JobSourceChanged(object sender, DataEventArgs<string> e)
        {
            try
            {
                // An empty path neither loads nor touches the cache, but Run is still disabled
                // below.
                if (!string.IsNullOrEmpty(e.Data))
                {
                    SplashScreenManager.ShowDefaultWaitForm(ParentForm, true, true, null,"Opening...");

                    var job = jobConfigControl1.GetActiveJobConfiguration();
                    if (job != null)
                    {
                        var provider = _GetImportDataProvider(_GetCurrentProviderType(job, true), e.Data, true);
                        if (_importSrcDataCache.ContainsKey(job))
                        {
                            _importSrcDataCache[job] = provider;
                        }
                        else
                            _importSrcDataCache.Add(job, provider);
                        tableConfigControl1.SetSourceDataProvider(provider);
                    }
                }
                barButtonRun.Enabled = false;
            }
            finally
            {
                SplashScreenManager.CloseForm(false);
            }
        }
        /// <summary>
        /// OnViewReady is called before base.OnLoad so the presenter is ready before Load
        /// subscribers run. The child editors receive the WorkItem only afterwards, so they cannot
        /// use it earlier in their own construction.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();

            base.OnLoad(e);

            tableConfigControl1.WorkItem = _presenter.WorkItem;
            jobConfigControl1.WorkItem = _presenter.WorkItem;
        }

        /// <summary>
        /// Delegated so the presenter decides how the workspace shows this part.
        /// </summary>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            return _presenter.GetSmartPartInfo(smartPartInfoType);
        }

        /// <summary>
        /// The CreateNew attribute makes ObjectBuilder build a new presenter for each view; the
        /// setter wires the back reference so the presenter can call into this view.
        /// </summary>
        [CreateNew]
        public AdvanceImportFormPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Replaces the whole job map with a loaded one and rebuilds the cache by loading every
        /// job's Source. The cache is filled before JobConfigs is assigned, so any active-job event
        /// raised by that assignment finds providers ready. A job whose source fails to load throws
        /// out of this method, leaving the new map in place but the cache partly filled.
        /// </summary>
        private void _SetJobSections(Dictionary<JobConfiguration, List<SectionConfiguration>> jobSections)
        {
            _jobSections = new OrderaleDictionary<JobConfiguration, List<SectionConfiguration>>(jobSections);
             _importSrcDataCache.Clear();
            List<JobConfiguration> jc = new List<JobConfiguration>();
            foreach (var keyValuePair in jobSections)//初始化datasource
            {
                jc.Add(keyValuePair.Key);
                if (!_importSrcDataCache.ContainsKey(keyValuePair.Key))
                {
                    var provider = _GetConfigurationDataProvider(keyValuePair.Key,true);
                    _importSrcDataCache.Add(keyValuePair.Key, provider);
                }
            }
            jobConfigControl1.JobConfigs = jc;
        }

        /// <summary>
        /// Pushes the active job's section list and cached source provider into the section editor.
        /// SetJobConfiguration is called even when curJob is null, so the editor is always told the
        /// current job, including "none".
        /// </summary>
        void jobConfigControl1_ActiveJobChanged(object sender, ActiveJobChangedArgs e)
        {
            var curJob = jobConfigControl1.GetActiveJobConfiguration();
            if (curJob != null)
            {
                if (_jobSections.ContainsKey(curJob))
                {
                    tableConfigControl1.SetJobSections(_jobSections[curJob]);
                }
                if (_importSrcDataCache.ContainsKey(curJob))
                {
                    tableConfigControl1.SetSourceDataProvider(_importSrcDataCache[curJob]);
                }
            }
            tableConfigControl1.SetJobConfiguration(curJob);
        }

        /// <summary>
        /// The convert mode lives on the job editor but is applied by the section editor, so it is
        /// only forwarded.
        /// </summary>
        void jobConfigControl1_JobConvertModeChanged(object sender, DataEventArgs<ConvertMode> e)
        {
            tableConfigControl1.ChangeConvertMode(e.Data);
        }

        /// <summary>
        /// Totals the source rows the converter will visit so the progress bar maximum matches one
        /// step per row. For a DataSet, it sums Rows.Count of each mapping group's SourceTableName.
        /// For a table container, it asks the data source for the row count. Tables that are not
        /// found add 0. Example: groups on "Pipes" (120 rows), "Nodes" (80) and a missing "Valves"
        /// give 200. A table used by two groups is counted twice.
        /// </summary>
        private int _CalcTotalImportCount(ADataSet ds,Converter coverter)
        {
            int count = 0;
            if (ds.Data is DataSet)
            {
                foreach (MappingGroup item in coverter.MappingGroups)
                {
                    var table = (ds.Data as DataSet).Tables[item.SourceTableName];
                    if (table != null)
                    {
                        count += table.Rows.Count;
                    }
                }
            }
            else if (ds.Data is IDataTableContainer)
            {
                foreach (MappingGroup item in coverter.MappingGroups)
                {
                    var table = (ds.Data as IDataTableContainer).GetCSTable(item.SourceTableName);
                    if (table != null)
                    {
                        count += (int)(ds.Data as IDataTableContainer).DataSource.GetNumberOfRows(item.SourceTableName, null);
                    }
                }

            }
            return count;
        }

        /// <summary>
        /// Provider factory keyed by DataProviderType. The map projection string is fetched for
        /// every call but only the shape file provider uses it. Spreadsheet and shape file require
        /// a string path, or the result is null. The database type uses the passed container or,
        /// failing that, the WorkItem's container service. The remaining types cast pathOrContainer
        /// with "as string", so a non-string becomes a null path. When loadSource is false,
        /// LoadSource is skipped. Unlisted types return null.
        /// </summary>
        private IImportUIDataProvider _GetImportDataProvider(DataProviderType type, object pathOrContainer,bool loadSource=true)
        {
            IImportUIDataProvider provider = null;
            string mapProjectionString = null;
            var setupDataAccessor = _presenter.WorkItem.Services.Get<ISetupDataAccessor>();
            if (setupDataAccessor != null)
            {
                mapProjectionString = setupDataAccessor.GetMapProjectionString();
            }
            switch (type)
            {
                case DataProviderType.ExcelFile:
                    if (pathOrContainer is string)
                    {
                        provider = new AmeliaSpreadsheetDataProvider((string)pathOrContainer, null, null);
                        if (loadSource)
                            ((DataTableSourceProviderBase)provider).LoadSource();
                    }
                    break;
                case DataProviderType.ShapeFile:
                    if (pathOrContainer is string)
                    {
                        provider = new AmeliaShapeFileDataProvider((string)pathOrContainer, mapProjectionString);
                        if (loadSource)
                            ((DataTableSourceProviderBase)provider).LoadSource();
                    }
                    break;
                case DataProviderType.AmeliaDB:
                    if (pathOrContainer is IDataTableContainer)
                        provider = new AmeliaDatabaseDataProvider((IDataTableContainer)pathOrContainer);
                    else
                    {
                        var tableContainer = _presenter.WorkItem.Services.Get<IDataTableContainer>();
                        provider = new AmeliaDatabaseDataProvider(tableContainer);
                    }
                    break;
                case DataProviderType.XMLFile:
                    provider = new AmeliaXMLFileDataProvider(pathOrContainer as string);
                    if (loadSource)
                        ((DataTableSourceProviderBase)provider).LoadSource();
                    break;
                case DataProviderType.ODBC:
                    provider = new AmeliaODBCDataProvider(pathOrContainer as string);
                    if (loadSource)
                        ((DataTableSourceProviderBase)provider).LoadSource();
                    break;
                case DataProviderType.Geodatabse :
                    provider = new AmeliaGeodatabaseDataProvider(pathOrContainer as string);
                     if (loadSource)
                        ((DataTableSourceProviderBase)provider).LoadSource();
                    break;
                case DataProviderType.CADFile:
                    provider = new AmeliaCadDataProvider(pathOrContainer as string);
                    if (loadSource)
                        ((DataTableSourceProviderBase)provider).LoadSource();
                    break;
            }
            return provider;
        }

        /// <summary>
        /// Runs every job with a non-empty Source in map order, in two passes. The first pass
        /// builds a converter and a source/target ADataSet pair per job and sums row counts for the
        /// progress total. The second pass converts. Toolbar buttons are disabled for the duration,
        /// and finally re-enables Run even after a failure.
        /// </summary>
        private void barButtonRun_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                barButtonRun.Enabled = false;
                barButtonCheck.Enabled = false;
                barButtonItemReload.Enabled = false;

                Cursor = Cursors.WaitCursor;

                Dictionary<Converter, KeyValuePair<ADataSet, ADataSet>> convertDic 
                    = new Dictionary<Converter, KeyValuePair<ADataSet, ADataSet>>();
                Dictionary<ADataSet, IImportUIDataProvider> targetProviders = new Dictionary<ADataSet, IImportUIDataProvider>();
                bool hasIDataTableContainer = false;
                // Enumerating the map yields its JobConfiguration keys in map order.
                foreach (JobConfiguration job in _jobSections)
                {
                    var converter = Converter.CreateConvert(job, _jobSections[job]);
                    var srcFile = job["Source"].Value;
                    if (!string.IsNullOrEmpty(srcFile))
                    {
                        var srcProvider = _GetConfigurationUISrcDataProviderFromCache(job);
                        var destProvider = _GetConfigurationDataProvider(job,false);
                        if (srcProvider != null)
                        {
                            Object srcDSet = srcProvider.DataSource;
                            if (srcProvider.ProviderType == DataProviderType.ExcelFile)
                            {
                                // Spreadsheet sources are passed through CreateCopiedDataSet
                                // before conversion, while other sources are converted from the
                                // provider's DataSource object itself.
                                srcDSet = Tools.ImportUI.DataProvider.WeakTypeDataSourceHelpFunctions.CreateCopiedDataSet(srcDSet as DataSet, srcProvider);
                            }
                            ADataSet srcDataSet = new ADataSet() { Data = srcDSet };
                            ADataSet destDataSet = new ADataSet();
                            // The target starts with whatever the target provider already exposes,
                            // so conversion writes into existing target data; otherwise Data stays
                            // unset.
                            if (destProvider.DataSource!=null)
                                destDataSet.Data = destProvider.DataSource;
                            

                            convertDic.Add(converter, new KeyValuePair<ADataSet, ADataSet>(srcDataSet, destDataSet));
                            // Remembers which provider owns each target dataset so file targets
                            // can be saved after conversion.
                            targetProviders.Add(destDataSet,destProvider);
                        }
                    }
                }
                //执行转换操作
                int totalCount = 0;
                foreach (var pair in convertDic)
                {
                    totalCount += _CalcTotalImportCount(pair.Value.Key, pair.Key);
                    // Each converter is new for this run, so subscribing here attaches exactly one
                    // progress handler per converter.
                    pair.Key.TableDataImporting += converter_TableDataImporting;
                }
                ProgressBarForm.ShowProgressFrom(this,Resources.ImportForm_Importing, totalCount,1);
                foreach (var pair in convertDic)
                {
                    var srcDataSet = pair.Value.Key;
                    var destDataSet = pair.Value.Value;
                    pair.Key.Convert(srcDataSet, destDataSet, pair.Key.TransferMode);
                    // Container targets are written in place and need no save; file-based targets
                    // are saved through their provider right after their own conversion, so
                    // earlier jobs are already saved if a later one throws.
                    if (destDataSet.Data is IDataTableContainer)
                    {
                        hasIDataTableContainer = true;
                    }
                    else
                    {
                        targetProviders[destDataSet].Save(destDataSet.Data as DataSet);//转换之后保存这个sheet!
                    }
                }
                // The database-changed event is fired once after all jobs rather than per job. Its
                // DBTypes value is PostGis or SpatiaLite by the data source's interface, else
                // Unknown, and it is published with global scope.
                if (hasIDataTableContainer)
                {
                    var db = _presenter.WorkItem.Services.Get<IDataTableContainer>();
                    DBTypes type = DBTypes.Unknown;
                    if (db.DataSource is IDataSourcePostGIS)
                    {
                        type = DBTypes.PostGis;
                    }
                    else if (db.DataSource is IDataSourceSpatiaLite)
                    {
                        type = DBTypes.SpatiaLite;
                    }
                    _presenter.WorkItem.EventTopics["DataBaseChanged"].Fire(this, new DbChangeEventArgs(type, InvokeReason.FormProcess), _presenter.WorkItem, PublicationScope.Global);
                }
                ProgressBarForm.CloseForm();//Finished
                MessageBox.Show("operation has finished.");

            }
            catch (Exception exception)
            {
                ProgressBarForm.CloseForm();
                MessageBox.Show(exception.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
                barButtonRun.Enabled = true;
                barButtonCheck.Enabled = true;
                barButtonItemReload.Enabled = true;
            }
        }

        /// <summary>
        /// Each row-imported event advances the progress bar by one step labelled with the source
        /// table, matching the one-step-per-row total from _CalcTotalImportCount.
        /// </summary>
        private  void converter_TableDataImporting(object sender, MappingGroupRowDataImportedEventArgs e)
        {
            ProgressBarForm.PerformProgressStep(e.SrcTableName);
        }

        /// <summary>
        /// Mirrors Run's setup without saving anything. For each job with a Source, it first
        /// rejects a job whose source and target provider types are equal. A shape file target with
        /// more than one section adds an M-priority message that does not make the result false.
        /// The remaining pairs are checked by each converter's Validation under a progress bar
        /// sized like Run's, and their messages are appended.
        /// </summary>
        private bool _ConvertorValidation(out List<ValidationMessage> msgs)
        {
            bool ret = true;
            msgs = new List<ValidationMessage>();
            Dictionary<Converter, KeyValuePair<ADataSet, ADataSet>> convertDic
                = new Dictionary<Converter, KeyValuePair<ADataSet, ADataSet>>();
            foreach (JobConfiguration job in _jobSections)
            {
                var converter = Converter.CreateConvert(job, _jobSections[job]);
                var srcFile = job["Source"].Value;
                if (!string.IsNullOrEmpty(srcFile))
                {
                    var srcProvider = _GetConfigurationUISrcDataProviderFromCache(job);
                    var destProvider = _GetConfigurationDataProvider(job,false);

                    // This comparison dereferences both providers, so it needs both a cached
                    // source provider and a target provider for the job.
                    if (srcProvider.ProviderType == destProvider.ProviderType)
                    {
                        msgs.Add(new ValidationMessage(MsgPriority.H,
                            string.Format(Resources.AdvanceImportForm_Job_ProviderType_Same, job.Job.Property)));
                        ret = false;
                    }
                    else
                    {
                        Object srcDSet = srcProvider.DataSource; //这里不需要copy
                        if (srcProvider.ProviderType == DataProviderType.ExcelFile)
                        {
                            srcDSet = Tools.ImportUI.DataProvider.WeakTypeDataSourceHelpFunctions.CreateCopiedDataSet(srcDSet as DataSet, srcProvider);
                        }
                        if (destProvider.ProviderType == DataProviderType.ShapeFile && _jobSections[job].Count > 1)
                        {
                            msgs.Add(new ValidationMessage(MsgPriority.M,
                            string.Format(Resources.AdvancedImportForm_ShapeTarget_More1Table, job.Job.Property)));
                        }
                        ADataSet srcDataSet = new ADataSet() { Data = srcDSet };
                        ADataSet destDataSet = new ADataSet();
                        if (destProvider.DataSource != null)
                            destDataSet.Data = destProvider.DataSource;
                        convertDic.Add(converter, new KeyValuePair<ADataSet, ADataSet>(srcDataSet, destDataSet));
                    }
                }
            }
            //执行验证
            int totalCount = 0;
            foreach (var pair in convertDic)
            {
                totalCount += _CalcTotalImportCount(pair.Value.Key, pair.Key);
                pair.Key.TableDataImporting += converter_TableDataImporting;
            }
            ProgressBarForm.ShowProgressFrom(this,Resources.ImportingProgress_Tips_Veryfing, totalCount,1);
            foreach (var pair in convertDic)
            {
                List<ValidationMessage> curMsgs;
                if (!pair.Key.Validation(pair.Value.Key, pair.Value.Value, out curMsgs))
                {
                    ret = false;
                }
                msgs.AddRange(curMsgs);
            }
            ProgressBarForm.CloseForm();
            return ret;
        }
        /// <summary>
        /// Verify handler. It resets the log button colour, deletes the previous temp error.log,
        /// and runs the UI checks. Only when those pass does it run the converter checks, whose
        /// messages, warnings included, are always added. The log is always rewritten, even when empty.
        /// Run is enabled only on success, because finally restores Check and Reload but not Run.
        /// </summary>
        private void barButtonCheck_ItemClick(object sender, ItemClickEventArgs e)
        {
            var lastCursor = Cursor;
            try
            {
                barButtonRun.Enabled = false;
                barButtonCheck.Enabled = false;
                barButtonItemReload.Enabled = false;
                Cursor = Cursors.WaitCursor;
                barButtonRun.Enabled = false;
                // Copying the preview button's normal back colour clears any orange or red left
                // from the previous Verify.
                barButtonItemErrorLog.ItemAppearance.Normal.BackColor = barButtonItemDataStructure.ItemAppearance.Normal.BackColor;
                string errorLog = Path.Combine(Path.GetTempPath(), "error.log");
                if (File.Exists(errorLog))
                    File.Delete(errorLog);
                List<ValidationMessage> uiMsgs;
                bool validationSucc = false;
                if (_UIValidation(out uiMsgs))
                {
                    List<ValidationMessage> convertorMsgs;
                    validationSucc = _ConvertorValidation(out convertorMsgs);
                    uiMsgs.AddRange(convertorMsgs);
                }
                StringBuilder sb = new StringBuilder();
                foreach (var item in uiMsgs)
                {
                    // Each entry is a "----H----" style header, then the message, then up to ten
                    // MUIDs. Example with 12 ids 1..12: the loop builds "(1, ... 10, ", Trim and
                    // TrimEnd(',') give "(1, ... 10", and "..." plus ")" close it as "(1, 2, 3, 4,
                    // 5, 6, 7, 8, 9, 10...)". Three ids give "(a, b, c)".
                    sb.Append("----").Append(item.Priority).Append("----\r\n");
                    sb.AppendLine(item.Message);
                    if (item.Muids.Count > 0)
                    {
                        sb.AppendLine("MUIDS:");
                        int showCount = Math.Min(item.Muids.Count, 10);
                        string muidsString = "(";
                        for (int i = 0; i < showCount; i++)
                        {
                            muidsString += item.Muids[i] + ", ";
                        }
                        muidsString = muidsString.Trim().TrimEnd(',');
                        if (item.Muids.Count > 10)
                        {
                            muidsString += "...";
                        }
                        muidsString += ")";
                        sb.AppendLine(muidsString);
                    }
                }
                File.WriteAllText(errorLog, sb.ToString());
                // On success the log button turns orange when a medium-priority message is
                // present; on failure it turns red.
                if (validationSucc)
                {
                    barButtonRun.Enabled = true;
                    if (uiMsgs.Find(x => x.Priority == MsgPriority.M) != null)
                        barButtonItemErrorLog.ItemAppearance.Normal.BackColor = Color.Orange;
                }
                else
                    barButtonItemErrorLog.ItemAppearance.Normal.BackColor = Color.Red;
                    
            }
            catch (Exception exception)
            {
                ProgressBarForm.CloseForm();
                MessageBox.Show(exception.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
            finally
            {
                Cursor = lastCursor;
                barButtonCheck.Enabled = true;
                barButtonItemReload.Enabled = true;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match, so "Int" or "DateTime" is rejected as an unsupported job
        /// variable type.
        /// </summary>
        private bool _IsValidVarType(string varType)
        {
            return varType == "int" || varType == "bool" || varType == "double" || varType == "string" || varType == "datetime";
        }

        /// <summary>
        /// Reads the SourceType or TargetType text and parses it into the enum. When the property
        /// is missing, the result stays ExcelFile. When the text is present but does not parse,
        /// Enum.TryParse overwrites it with the enum's default value.
        /// </summary>
        private DataProviderType _GetCurrentProviderType(JobConfiguration job,bool isSource)
        {
            var type = DataProviderType.ExcelFile;
            if (job != null)
            {
                JobPropertyValue jp;
                if (isSource)
                    jp = job["SourceType"];
                else
                    jp = job["TargetType"];
                if (jp!=null)
                {
                    string value = jp.Value;
                    Enum.TryParse(value, out type);
                }
            }
            return type;
        }
        /// <summary>
        /// Checks the typed-in configuration of every job without converting data. All messages are
        /// H priority and any of them makes the result false. Duplicate-name messages are
        /// suppressed when an identical priority and text is already listed, so three variables
        /// named "x" yield one message. Job checks cover name, source, source type against the
        /// cached provider, variables and topology; each section is then checked against the target
        /// type.
        /// </summary>
        private bool _UIValidation(out List<ValidationMessage> msgs)
        {
            bool ret = true;
            msgs = new List<ValidationMessage>();
            //验证UI输入合法性
            foreach (var job in _jobSections)
            {
                bool isOutPutModeDB = true;
                if (string.IsNullOrEmpty(job.Job.Property))
                {
                    msgs.Add(new ValidationMessage(MsgPriority.H,
                        Resources.AdvancedImportForm_JobName_Empty));
                    ret = false;
                }
                var srcFile = job["Source"].Value;
                if (string.IsNullOrEmpty(srcFile))
                {
                    msgs.Add(new ValidationMessage(MsgPriority.H,
                        string.Format(Resources.AdvancedImportForm_JobSource_Empty, job.Job.Property)));
                    ret = false;
                }
                else
                {
                    // Any exception from building or loading the source provider is turned into a
                    // LoadSource_Error message, so one unreadable source does not stop the other
                    // jobs from being checked.
                    try
                    {
                        var provider = _GetConfigurationUISrcDataProviderFromCache(job);//直接获取provider
                        // Compares the raw TargetType text with the enum name. The flag keeps its
                        // initial true when Source is empty or the lookup throws, so the muid
                        // checks below still apply then.
                        isOutPutModeDB = job["TargetType"].Value == DataProviderType.AmeliaDB.ToString();
                        if (_GetCurrentProviderType(job,true) != provider.ProviderType)
                        {
                            msgs.Add(new ValidationMessage(MsgPriority.H,
                                Resources.ImportForm_SourceFileType_Mismatched));
                            ret = false;
                        }
                    }
                    catch (Exception e)
                    {
                        msgs.Add(new ValidationMessage(MsgPriority.H,
                       string.Format(Resources.AdvanceImportForm_LoadSource_Error, e.Message)));
                        ret = false;
                    }
                }

                // Job variables are JobPropertyVariable nodes whose Property is the variable name and
                // whose Value is its type name, checked by _IsValidVarType.
                var jobVarparams = job.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyVariable);
                if (jobVarparams.FindAll(x => string.IsNullOrEmpty(x.Property) || string.IsNullOrEmpty(x.Value)).Count > 0)
                {
                    msgs.Add(new ValidationMessage(MsgPriority.H, string.Format(Resources.AdvancedImportForm_JobVars_NotSpecified, job.Job.Property)));
                    ret = false;
                }
                foreach (var varItem in jobVarparams)
                {
                    if (!string.IsNullOrEmpty(varItem.Property) && !string.IsNullOrEmpty(varItem.Value))
                    {
                        if (jobVarparams.FindAll(x => x.Property == varItem.Property).Count > 1)
                        {
                            var msg = new ValidationMessage(MsgPriority.H,
                                string.Format(Resources.AdvancedImportForm_JobVars_DuplicatedVar, job.Job.Property, varItem.Property));
                            if (msgs.Find(x => (x.Priority == msg.Priority) && (x.Message == msg.Message)) == null)
                            {
                                msgs.Add(msg);
                                ret = false;
                            }
                        }
                        if (!_IsValidVarType(varItem.Value))
                        {
                            msgs.Add(new ValidationMessage(MsgPriority.H,
                                    string.Format(Resources.AdvancedImportForm_JobVars_NotSupport_VarType, job.Job.Property, varItem.Property, varItem.Value)));
                            ret = false;
                        }
                    }
                }

                // Topology entries are only checked for duplicate names; empty entries are
                // skipped.
                var topologys = job.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyTopology);
                foreach (var topItem in topologys)
                {
                    if (!string.IsNullOrEmpty(topItem.Property)&&!string.IsNullOrEmpty(topItem.Value))
                    {
                        if (topologys.FindAll(x => x.Property == topItem.Property).Count > 1)
                        {
                            var msg = new ValidationMessage(MsgPriority.H,
                                string.Format(Resources.AdvancedImportForm_JobVars_DuplicatedTopology, job.Job.Property, topItem.Property));
                            if (msgs.Find(x => (x.Priority == msg.Priority) && (x.Message == msg.Message)) == null)
                            {
                                msgs.Add(msg);
                                ret = false;
                            }
                        }
                    }
                   
                }
                //校验sections
                var providerType = _GetCurrentProviderType(job,false);
                var sections = _jobSections[job];
                foreach (var section in sections)
                {
                    if (string.IsNullOrEmpty(section.Section.Property))
                    {
                        msgs.Add(new ValidationMessage(MsgPriority.H,
                        string.Format(Resources.AdvancedImportForm_SectionName_Empty, job.Job.Property)));
                        ret = false;
                    }
                    var assigments = section.SectionProps.FindAll(x => x.TableNodeType == TableNodeType.Field);
                    if (isOutPutModeDB)
                    {
                        // Database targets need exactly one assignment whose target is "muid",
                        // compared case-insensitively, so "MUID" counts. Zero and more than one
                        // produce different messages.
                        int primaryCount = assigments.FindAll(x => x.Property.ToLower() == "muid").Count;
                        if (primaryCount == 0)
                        {
                            var msg=new ValidationMessage(MsgPriority.H, string.Format(
                                    Resources.AdvancedImportForm_SectionAssignment_NoPrimaryKey,job.Job.Property, section.Section.Property));
                            msgs.Add(msg);
                            ret = false;
                        }
                        else if (primaryCount > 1)
                        {
                            var msg = new ValidationMessage(MsgPriority.H, string.Format(
                                   Resources.AdvancedImportForm_SectionAssignment_SpecifyMuidMoreThanOnce, job.Job.Property, section.Section.Property));
                            msgs.Add(msg);
                            ret = false;

                        }
                     }
                    if (assigments.FindAll(x => string.IsNullOrEmpty(x.Property) || string.IsNullOrEmpty(x.Value)).Count > 0)
                    {
                        var msg = new ValidationMessage(MsgPriority.H, string.Format(Resources.AdvancedImportForm_SectionAssignment_NotSpecified, job.Job.Property, section.Section.Property));
                        if (msgs.Find(x => x.Priority == msg.Priority && x.Message == msg.Message) == null)
                        {
                            msgs.Add(msg);
                        }
                        ret = false;
                    }
                    foreach (var assignment in assigments)
                    {

                        // Both sides of an assignment must be unique within the section. Example:
                        // two assignments both reading source "ID" produce one
                        // AssignmentSource_Duplicated message, because the second identical
                        // message is suppressed.
                        if (assigments.FindAll(x => x.Property == assignment.Property).Count > 1)
                        {
                            var msg = new ValidationMessage(MsgPriority.H,
                                string.Format(Resources.AdvancedImportForm_AssignmentTarget_Duplicated, job.Job.Property, section.Section.Property,assignment.Property));
                            if (msgs.Find(x => (x.Priority == msg.Priority) && (x.Message == msg.Message)) == null)
                            {
                                msgs.Add(msg);
                            }
                            ret = false;
                        }
                        if (assigments.FindAll(x => x.Value == assignment.Value).Count > 1)
                        {
                            var msg = new ValidationMessage(MsgPriority.H,
                                string.Format(Resources.AdvancedImportForm_AssignmentSource_Duplicated, job.Job.Property, section.Section.Property,assignment.Value));
                            if (msgs.Find(x => x.Priority == msg.Priority && x.Message == msg.Message) == null)
                            {
                                msgs.Add(msg);
                            }
                            ret = false;

                        } 
                    }
                    if (providerType == DataProviderType.ShapeFile)
                    {
                        foreach (TablePropertyValue item in assigments)
                        {
                            // Shape file attribute tables are dBASE files, whose field names are
                            // limited to 10 characters, so longer target names are rejected.
                            if (item.Property.Length > 10)
                            {
                                var msg = new ValidationMessage(MsgPriority.H,
                                    string.Format(Resources.ImportForm_ShapeFile_TargetAttribute_Error,  section.Section.Property,item.Property));
                                msgs.Add(msg);
                                ret = false;
                            }
                        }
                    }
                    if ((providerType == DataProviderType.ODBC)||(providerType==DataProviderType.Geodatabse))
                    {
                        foreach (TablePropertyValue item in assigments)
                        {
                            if (!item.Property.CheckODBCColumnName())
                            {
                                var msg = new ValidationMessage(MsgPriority.H,
                                    string.Format(Resources.ImportForm_ODBCColumn_InvalidCharacter,  item.Property, section.Section.Property));
                                msgs.Add(msg);
                                ret = false;
                            }
                        }
                    }
                    var target = section["Target"].Value;
                    var sourceValue = section["Source"].Value;
                    // Source is always required; Target may be empty only for shape file targets.
                    if (string.IsNullOrEmpty(sourceValue)||((providerType!=DataProviderType.ShapeFile)&&string.IsNullOrEmpty(target)))
                    {
                        msgs.Add(new ValidationMessage(MsgPriority.H,
                                   Resources.AdvancedImportForm_Source_or_target_empty));
                        ret = false;
                    }
                    if (providerType == DataProviderType.Geodatabse && !string.IsNullOrEmpty(target) && !target.CheckGeodatabaseTableName())
                    {
                        msgs.Add(new ValidationMessage(MsgPriority.H, 
                                    string.Format(Resources.Import_Validation_GeoTableName_Invalid, target)));
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Opens the log written by the last Verify; if Verify has never run or the file was
        /// removed, nothing happens.
        /// </summary>
        private void barButtonItemErrorLog_ItemClick(object sender, ItemClickEventArgs e)
        {
            string errorLog = Path.Combine(Path.GetTempPath(), "error.log");
            if (File.Exists(errorLog))
                System.Diagnostics.Process.Start("notepad.exe", errorLog);
        }

        /// <summary>
        /// After confirmation, empties both editors, the provider cache and the job map, and
        /// disables Run because there is nothing verified left.
        /// </summary>
        private void barButtonClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            DialogResult result = MessageBox.Show(Resources.Import_Clear_Promp, Resources.Import_Amelia_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            if (result==DialogResult.Yes)
            {
                jobConfigControl1.Clear();
                tableConfigControl1.Clear();
                _importSrcDataCache.Clear();
                _jobSections.Clear();
                barButtonRun.Enabled = false;
            }
        }

        /// <summary>
        /// Writes the job map, in map order, as an AdvanceJobs document with root element "Jobs".
        /// Write errors are reported in a message box, and the panel state is unchanged.
        /// </summary>
        private void barButtonSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "xml";
            saveFileDialog.Filter = "XML file(*.xml)|*.xml";
            saveFileDialog.OverwritePrompt = true;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //序列化jobs
                    AdvanceJobs jobs=new AdvanceJobs(_jobSections.ToDictionary(x => x, x => _jobSections[x]));
                    try
                    {
                        using (StreamWriter writer = new StreamWriter((saveFileDialog.FileName)))
                        {
                            XmlSerializer s = new XmlSerializer(typeof(AdvanceJobs));
                            s.Serialize(writer, jobs);
                            writer.Close();
                        }
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                    }
                    
                }
        }

        /// <summary>
        /// Reads an AdvanceJobs document and replaces the whole job map through _SetJobSections,
        /// which reloads every source. A deserialize or source-load failure is shown in a message
        /// box, and finally always restores the cursor.
        /// </summary>
        private void barButtonLoad_ItemClick(object sender, ItemClickEventArgs e)
        {
            
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.DefaultExt="xml";
                openFileDialog.CheckFileExists = true;
                openFileDialog.CheckPathExists = true;
                openFileDialog.Filter= "XML file(*.xml)|*.xml";
                openFileDialog.Multiselect = false;
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        string file = openFileDialog.FileName;
                        if (!File.Exists(file))
                            return;
                        AdvanceJobs jobs;
                        using (StreamReader sr = new StreamReader(file))
                        {
                            XmlSerializer s = new XmlSerializer(typeof(AdvanceJobs));
                            jobs =  s.Deserialize(sr) as AdvanceJobs;
                            sr.Close();
                        }
                        if (jobs!=null)
                        {
                            Cursor = Cursors.WaitCursor;
                            _SetJobSections(jobs.ToDictionary());
                        }
                    }
            }
            
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
            finally
            {
                Cursor=Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the active job's cached source provider in a modal viewer, but only when its
        /// DataSource is a DataSet. A DataSet whose tables all have zero rows is reported as an
        /// invalid file through the catch below.
        /// </summary>
        private void barButtonItemDataStructure_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var provider = _GetConfigurationUISrcDataProviderFromCache(jobConfigControl1.GetActiveJobConfiguration());
                var ds = (provider==null)?null: provider.DataSource as DataSet;
                if (ds != null)
                {
                    bool hasData = false;
                    foreach (DataTable item in ds.Tables)
                    {
                        if (item.Rows.Count>0)
                        {
                            hasData = true;
                            break;
                        }
                    }
                    if (!hasData)
                    {
                        throw new Exception(Resources.ImportForm_SelectedFile_Invalid);
                    }

                    FormShowSource sourceForm = new FormShowSource();
                    sourceForm.SetData(ds);
                    sourceForm.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Resources.Import_Amelia_Caption);
            }
        }

        /// <summary>
        /// Converts only the active job into a preview. It requires Run to be enabled, which means
        /// the current setup has passed Verify and not been edited since. Geometry is enabled
        /// according to the target type, and PreviewMode is set to SOURCE_NUM. The result is
        /// field-coded by the target provider and shown in a modeless viewer.
        /// </summary>
        private void barButtonItemTargetPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var job = jobConfigControl1.GetActiveJobConfiguration();
                if (job==null||job["Source"]==null)
                {
                    return;
                }
                if (!barButtonRun.Enabled)
                {
                    MessageBox.Show(Resources.AdvImportForm_Before_Preview_Error);
                    return;
                }
                Cursor = Cursors.WaitCursor;
                var srcFile = job["Source"].Value;
                
                if (!string.IsNullOrEmpty(srcFile))
                {
                    var srcProvider = _GetConfigurationUISrcDataProviderFromCache(job);
                    var destProvider = _GetConfigurationDataProvider(job, false);

                    if (srcProvider!=null )
                    {
                        var converter = Converter.CreateConvert(job, _jobSections[job]);
                        //amelia  db need geometry,other data source do not need
                        converter.GeometryEnable = Converter.IsGeoMandatory(destProvider.ProviderType.ToString());
                        converter.PreviewMode = Converter.PreviewModeEnum.SOURCE_NUM;

                        Object srcDSet;
                        object dbInitial=null;
                        
                        // For a table-container target, both sides are preview schemas built from
                        // the converter. Otherwise, the source provider's DataSource is used as
                        // input and the target starts empty.
                        if (destProvider.DataSource is IDataTableContainer)
                        {
                            dbInitial = destProvider.CreatePreviewDatasetSchema(converter);
                            srcDSet = srcProvider.CreatePreviewDatasetSchema(converter);

                        }
                        else
                        {
                            srcDSet = srcProvider.DataSource;
                        }

                        if (srcDSet != null)
                        {
                            if (srcProvider.ProviderType == DataProviderType.ExcelFile)
                            {
                                srcDSet = Tools.ImportUI.DataProvider.WeakTypeDataSourceHelpFunctions.CreateCopiedDataSet(srcDSet as DataSet, srcProvider);
                            }
                            ADataSet srcDataSet = new ADataSet() { Data = srcDSet };
                            ADataSet destDataSet = new ADataSet() { Data = dbInitial };
                            if (destDataSet.Data == null)
                                destDataSet = new ADataSet();
                            //执行转换操作
                            int totalCount=_CalcTotalImportCount(srcDataSet,converter);
                            converter.TableDataImporting += converter_TableDataImporting;
                            ProgressBarForm.ShowProgressFrom(this,Resources.ImportForm_Importing, totalCount,1);
                            converter.Convert(srcDataSet, destDataSet, converter.TransferMode);
                            destProvider.FieldCodeDataSet(destDataSet.Data as DataSet);
                            FormShowSource previewForm = new FormShowSource();
                            previewForm.SetData(destDataSet.Data as DataSet);
                            previewForm.Show(this);
                        }

                    }
                }
                // The progress form is closed here on every non-throwing path, including early
                // outs where it was never shown, and in the catch below when a step throws.
                ProgressBarForm.CloseForm();
            }
            catch (Exception exception)
            {
                ProgressBarForm.CloseForm();
                MessageBox.Show(exception.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds and reloads the provider of every cached job from its current Source. The new
        /// providers are collected first because setting a Dictionary entry while enumerating it
        /// throws. Because the cache is swapped only after all loads succeed, a load failure leaves
        /// the whole old cache in place.
        /// </summary>
        private void barButtonItemReload_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                Dictionary<JobConfiguration, IImportUIDataProvider> newDic = new Dictionary<JobConfiguration, IImportUIDataProvider>();
                foreach (var pair in _importSrcDataCache)
                {
                    IImportUIDataProvider provider = _GetConfigurationDataProvider(pair.Key,true);
                    newDic.Add(pair.Key,provider);
                }
                foreach (var item in newDic)
                {
                    _importSrcDataCache[item.Key] = newDic[item.Key];
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }




        /// <summary>
        /// One job and its ordered section list as an XML-serializable pair; the parameterless
        /// constructor is required by XmlSerializer.
        /// </summary>
        [Serializable]
        public class Job
        {
            public Job(){}
            public Job(JobConfiguration job, List<SectionConfiguration> sections)
            {
                JobConfig = job;
                Sections = sections;
            }
            public JobConfiguration JobConfig { get; set; }
            public List<SectionConfiguration> Sections { get; set; }
        }
        /// <summary>
        /// Root of the saved job file. Jobs keeps map order as a list because XmlSerializer cannot
        /// serialize a Dictionary.
        /// </summary>
        [Serializable]
        [XmlRoot("Jobs")]
        public class AdvanceJobs
        {
            public AdvanceJobs(){}
            public AdvanceJobs(Dictionary<JobConfiguration, List<SectionConfiguration>> jobs)
            {
                Jobs=new List<Job>();
                foreach (var item in jobs)
                {
                    Jobs.Add(new Job(item.Key,item.Value));
                }
            }
            public List<Job> Jobs { get; set; }
            /// <summary>
            /// Dictionary.Add throws when two entries carry equal JobConfig keys, which surfaces as
            /// a load error.
            /// </summary>
            public Dictionary<JobConfiguration, List<SectionConfiguration>> ToDictionary()
            {
                Dictionary<JobConfiguration, List<SectionConfiguration>> ret
                    = new Dictionary<JobConfiguration, List<SectionConfiguration>>();
                foreach (var job in Jobs)
                {
                    ret.Add(job.JobConfig,job.Sections);
                }
                return ret;
            }
        }

        /// <summary>
        /// Disposes the injected presenter along with the designer components when the view is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvanceImportForm));
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.jobConfigControl1 = new LANNOLOR.Amelia.Tools.ImportUI.UserControls.JobConfigControl();
            this.tableConfigControl1 = new LANNOLOR.Amelia.Tools.ImportUI.UserControls.TableConfigControl();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonLoad = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCheck = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRun = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonClear = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReload = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barButtonItemDataStructure = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTargetPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemErrorLog = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonReport = new DevExpress.XtraBars.BarButtonItem();
            this.barLargeButtonItem1 = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barEditItem1 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            this.splitContainerControl1.Panel1.Controls.Add(this.jobConfigControl1);
            this.splitContainerControl1.Panel1.MinSize = 388;
            this.splitContainerControl1.Panel1.Text = "Panel1";
            // 
            // splitContainerControl1.Panel2
            // 
            this.splitContainerControl1.Panel2.AutoScroll = true;
            this.splitContainerControl1.Panel2.Controls.Add(this.tableConfigControl1);
            this.splitContainerControl1.Panel2.MinSize = 540;
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(935, 473);
            this.splitContainerControl1.SplitterPosition = 388;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";


            // 
            // jobConfigControl
            // 
            this.jobConfigControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobConfigControl1.Location = new System.Drawing.Point(0, 0);
            this.jobConfigControl1.Name = "jobConfigControl1";
            this.jobConfigControl1.Size = new System.Drawing.Size(388, 473);
            this.jobConfigControl1.TabIndex = 0;
            this.jobConfigControl1.ActiveJobChanged += new System.EventHandler<LANNOLOR.Amelia.Tools.ImportUI.UserControls.ActiveJobChangedArgs>(this.jobConfigControl1_ActiveJobChanged);
            // 
            // tableConfigControl1
            // 
            this.tableConfigControl1.AutoScroll = true;
            this.tableConfigControl1.AutoScrollMinSize = new System.Drawing.Size(500, 480);
            this.tableConfigControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableConfigControl1.Location = new System.Drawing.Point(0, 0);
            this.tableConfigControl1.Name = "tableConfigControl1";
            this.tableConfigControl1.Size = new System.Drawing.Size(542, 473);
            this.tableConfigControl1.TabIndex = 0;
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.splitContainerControl1);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Location = new System.Drawing.Point(0, 47);
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            this.xtraScrollableControl1.Size = new System.Drawing.Size(935, 473);
            this.xtraScrollableControl1.TabIndex = 2;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.bar3});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonLoad,
            this.barButtonCheck,
            this.barButtonSave,
            this.barButtonRun,
            this.barButtonReport,
            this.barButtonItemDataStructure,
            this.barButtonItemErrorLog,
            this.barLargeButtonItem1,
            this.barEditItem1,
            this.barButtonClear,
            this.barButtonItemReload,
            this.barButtonItemTargetPreview,
            this.barButtonItem2});
            this.barManager1.MaxItemId = 17;
            this.barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemProgressBar1,
            this.repositoryItemButtonEdit1});
            this.barManager1.StatusBar = this.bar3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonLoad),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonCheck, "Verify"),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonRun),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonClear),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReload)});
            this.bar1.Offset = 2;
            this.bar1.Text = "Tools";
            // 
            // barButtonLoad
            // 
            this.barButtonLoad.Caption = "Load";
            this.barButtonLoad.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonLoad.Glyph")));
            this.barButtonLoad.Id = 0;
            this.barButtonLoad.ItemAppearance.Disabled.Options.UseImage = true;
            this.barButtonLoad.ItemAppearance.Disabled.Options.UseTextOptions = true;
            this.barButtonLoad.Name = "barButtonLoad";
            this.barButtonLoad.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonLoad_ItemClick);
            // 
            // barButtonCheck
            // 
            this.barButtonCheck.Caption = "Verify";
            this.barButtonCheck.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonCheck.Glyph")));
            this.barButtonCheck.Id = 1;
            this.barButtonCheck.Name = "barButtonCheck";
            this.barButtonCheck.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonCheck.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCheck_ItemClick);
            // 
            // barButtonSave
            // 
            this.barButtonSave.Caption = "Save";
            this.barButtonSave.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonSave.Glyph")));
            this.barButtonSave.Id = 2;
            this.barButtonSave.Name = "barButtonSave";
            this.barButtonSave.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSave_ItemClick);
            // 
            // barButtonRun
            // 
            this.barButtonRun.Caption = "Run";
            this.barButtonRun.Enabled = false;
            this.barButtonRun.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonRun.Glyph")));
            this.barButtonRun.Id = 3;
            this.barButtonRun.Name = "barButtonRun";
            this.barButtonRun.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonRun.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRun_ItemClick);
            // 
            // barButtonClear
            // 
            this.barButtonClear.Caption = "Clear";
            this.barButtonClear.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonClear.Glyph")));
            this.barButtonClear.Id = 12;
            this.barButtonClear.Name = "barButtonClear";
            this.barButtonClear.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonClear_ItemClick);
            // 
            // barButtonItemReload
            // 
            this.barButtonItemReload.Caption = "Reload source";
            this.barButtonItemReload.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemReload.Glyph")));
            this.barButtonItemReload.Id = 13;
            this.barButtonItemReload.Name = "barButtonItemReload";
            this.barButtonItemReload.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemReload.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemReload_ItemClick);
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDataStructure),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTargetPreview),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemErrorLog)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barButtonItemDataStructure
            // 
            this.barButtonItemDataStructure.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemDataStructure.Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.barButtonItemDataStructure.Caption = "Source preview";
            this.barButtonItemDataStructure.Id = 8;
            this.barButtonItemDataStructure.Name = "barButtonItemDataStructure";
            this.barButtonItemDataStructure.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDataStructure_ItemClick);
            // 
            // barButtonItemTargetPreview
            // 
            this.barButtonItemTargetPreview.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemTargetPreview.Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.barButtonItemTargetPreview.Caption = "Target preview";
            this.barButtonItemTargetPreview.Id = 14;
            this.barButtonItemTargetPreview.Name = "barButtonItem1";
            this.barButtonItemTargetPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemTargetPreview_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Id = 16;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItemErrorLog
            // 
            this.barButtonItemErrorLog.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barButtonItemErrorLog.Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.barButtonItemErrorLog.Caption = "Error Log";
            this.barButtonItemErrorLog.Id = 9;
            this.barButtonItemErrorLog.Name = "barButtonItemErrorLog";
            this.barButtonItemErrorLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemErrorLog_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(935, 47);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 520);
            this.barDockControlBottom.Size = new System.Drawing.Size(935, 29);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 47);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 473);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(935, 47);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 473);
            // 
            // barButtonReport
            // 
            this.barButtonReport.Caption = "Report";
            this.barButtonReport.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonReport.Glyph")));
            this.barButtonReport.Id = 4;
            this.barButtonReport.Name = "barButtonReport";
            this.barButtonReport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // barLargeButtonItem1
            // 
            this.barLargeButtonItem1.Caption = "barLargeButtonItem1";
            this.barLargeButtonItem1.Id = 10;
            this.barLargeButtonItem1.Name = "barLargeButtonItem1";
            // 
            // barEditItem1
            // 
            this.barEditItem1.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barEditItem1.Caption = "barEditItem1";
            this.barEditItem1.Edit = this.repositoryItemButtonEdit1;
            this.barEditItem1.Id = 11;
            this.barEditItem1.Name = "barEditItem1";
            this.barEditItem1.Width = 208;
            // 
            // repositoryItemButtonEdit1
            // 
            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            // 
            // AdvanceImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraScrollableControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "AdvanceImportForm";
            this.Size = new System.Drawing.Size(935, 549);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private SplitContainerControl splitContainerControl1;
        private JobConfigControl jobConfigControl1;
        private XtraScrollableControl xtraScrollableControl1;
        private TableConfigControl tableConfigControl1;
        private BarManager barManager1;
        private Bar bar1;
        private BarButtonItem barButtonLoad;
        private Bar bar3;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonCheck;
        private BarButtonItem barButtonSave;
        /// <summary>
        /// Starts disabled in the designer; only a successful Verify enables it, and any edit
        /// disables it again.
        /// </summary>
        private BarButtonItem barButtonRun;
        private BarButtonItem barButtonReport;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private BarButtonItem barButtonItemDataStructure;
        /// <summary>
        /// Its back colour reports the last Verify: the neutral preview-button colour, orange for a
        /// success with medium-priority messages, red for a failure.
        /// </summary>
        private BarButtonItem barButtonItemErrorLog;
        private BarLargeButtonItem barLargeButtonItem1;
        private BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private BarButtonItem barButtonClear;
        private BarButtonItem barButtonItemReload;
        private BarButtonItem barButtonItemTargetPreview;
        private BarButtonItem barButtonItem2;
    }
}
