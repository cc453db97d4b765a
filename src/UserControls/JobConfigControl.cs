/*
 * Edits a list of import/export jobs as a two-column Property/Value tree. Each root node is a job
 * whose Tag is a JobPropertyValue; its children are the fixed properties (Source, SourceType,
 * SourceMask, Target, TargetType, TargetMask, JobMode) plus a Variables group and a Topology
 * group, and each group holds its own items. The tag objects are shared with the JobConfiguration
 * objects in _lstJobConfigurations, so an edit made through a tree handler is visible in the
 * stored configuration. Focus changes, cell editors, the move buttons, the context menu and the
 * Ctrl+C/Ctrl+V handlers update those tags and raise ActiveJobChanged, JobConfigurationChanged,
 * JobSourceChanged, JobConvertModeChanged and UIChanged. Editor item lists are filled in OnLoad.
 * The model database name comes from the WorkItem's IDataTableContainer, and it falls back to an
 * empty string while no WorkItem is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using System.IO;
using DevExpress.XtraTreeList;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using System.Collections;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Infrastructure.Interface.Enum;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using Microsoft.Practices.CompositeUI;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using Microsoft.Practices.CompositeUI.Utility;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Gesture;
using System.Reflection;

namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
	public partial class JobConfigControl : UserControl
	{
		#region Private vairables

		/// <summary>
		/// Root node last reported as active. treeListJob_FocusedNodeChanged compares the new root
		/// against it and raises ActiveJobChanged only when they differ; it also supplies the "old
		/// job" in the JobConfigs setter and in the Add Job handler.
		/// </summary>
		TreeListNode _activeJobNode;
		/// <summary>
		/// Configurations added by _AddNewJob and _AppendJob. _GetJobConfiguration first looks here
		/// for the entry whose Job is the node's tag, so a node and its entry share one
		/// JobPropertyValue object.
		/// </summary>
		List<JobConfiguration> _lstJobConfigurations = new List<JobConfiguration>();

		/// <summary>
		/// Only read by _GetAmeliaDBName, which resolves the IDataTableContainer service through it
		/// on each call.
		/// </summary>
		WorkItem _workItem;
		/// <summary>
		/// Assigned by the WorkItem setter only when the container service is found; otherwise that
		/// setter leaves it untouched.
		/// </summary>
		IImportUIDataProvider _targetDataProvider;

		/// <summary>
		/// Cell last hit by a left click on a node, recorded by treeListJob_Click together with
		/// _clickedColumn.
		/// </summary>
		TreeListNode _clickedNode;
		TreeListColumn _clickedColumn;
		#endregion

		#region Events

		/// <summary>
		/// Active Job changed
		/// </summary>
		public event EventHandler<ActiveJobChangedArgs> ActiveJobChanged;

		/// <summary>
		/// Notify that job has been added,edited or removed in UI.
		/// </summary>
		public event EventHandler<JobChangedArgs> JobConfigurationChanged;

		/// <summary>
		/// Job source changed, use to update Variable and topology
		/// </summary>
		public event EventHandler<DataEventArgs<string>> JobSourceChanged;


		/// <summary>
		/// Notify that some UI value has been changed in UI
		/// </summary>
		public event EventHandler<DataEventArgs<ConvertMode>> JobConvertModeChanged;

		/// <summary>
		/// UI changed,used for check Configuration is changed
		/// </summary>
		public event EventHandler<EventArgs> UIChanged;
		#endregion

		#region Varialbe
		/// <summary>
		/// TreeList Node for variables
		/// </summary>
		const string _VariablesNodeProperty = "Variables";

		/// <summary>
		/// TreeList Node for Topologies
		/// </summary>
		const string _TopologyNodeProperty = "Topology";
		#endregion

		#region implicit

		/// <summary>
		/// Constructor
		/// </summary>
		public JobConfigControl()
		{
			// InitializeComponent must run first so that the controls exist before their designer
			// captions are replaced with localized resource strings.
			InitializeComponent();

			// The designer sets English text; these resource strings overwrite it for the control,
			// buttons, column headers and the variable/topology/delete menu items.
			this.groupBoxJob.Text = Resources.JobConfigControl_Job;
			this.simpleButtonAddTop.Text = Resources.JobConfigControl_Add_topology;
			this.simpleButtonAddVar.Text = Resources.JobConfigControl_Add_variable;
			this.columnAttr.Caption = Resources.JobConfigControl_Property;
			this.columnValue.Caption = Resources.JobConfigControl_Value;
			this.simpleButtonAddJob.Text = Resources.JobConfigControl_Add_Job;
			this.barButtonItemVariable.Caption = Resources.JobConfigControl_Add_variable;
			this.barButtonItemTopology.Caption = Resources.JobConfigControl_Add_topology;
			this.barButtonItemDelete.Caption = Resources.JobConfigControl_Delete;

			// Works together with OptionsView.AllowHorizontalMerge, which is set in
			// InitializeComponent; without this handler no row cells are merged.
			this.treeListJob.AllowMergeRowCells +=new AllowMergeRowCellsEventHandler(treeListJob_AllowMergeRowCells);
			
		}

		/// <summary>
		/// Allow merge on value column for job nodes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void treeListJob_AllowMergeRowCells(object sender, AllowMergeRowCellsEventArgs e)
		{
			// Merging is decided only for the Value column, so Property cells are never the ones
			// that ask to merge.
			if (e.CurrentColumn == this.columnValue)
			{
				// Only job rows merge, so the job name gets the whole row width; property, group
				// and item rows keep separate Property and Value cells.
				JobPropertyValue jobData = e.Node.Tag as JobPropertyValue;
				if (jobData != null && jobData.JobNodeType == JobNodeType.Job)
				{
					e.Merge = true;
				}
			}
		}

		/// <summary>
		/// A job row, whose Value cell is merged into Property, shows the job name in bold
		/// </summary>
		void treeListJob_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			// Rows whose Tag is not a job JobPropertyValue fall through to the tree's default
			// drawing.
			JobPropertyValue jobData = e.Node.Tag as JobPropertyValue;
			if (jobData != null && jobData.JobNodeType == JobNodeType.Job)
			{
				// Paints the window background over the whole cell first, so that no default cell
				// content shows beneath the bold text.
				e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Window, e.Bounds);
				// The bold font is created for each drawn cell and disposed by the using block;
				// EndEllipsis cuts long job names with "..." instead of wrapping them.
				using (var font = new System.Drawing.Font(treeListJob.Font, System.Drawing.FontStyle.Bold))
					TextRenderer.DrawText(e.Graphics, e.CellText, font, e.Bounds, System.Drawing.SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				// Handled stops the tree from drawing the default cell content over the custom
				// text.
				e.Handled = true;
			}
		}

		#endregion

		#region public properties

		/// <summary>
		/// Write-only. Setting null throws as soon as Services is read. Setting a WorkItem makes
		/// _GetAmeliaDBName return the container's database name, which new jobs and AmeliaDB-type
		/// sources and targets use as their value.
		/// </summary>
		public WorkItem WorkItem
		{
			set
			{
				_workItem = value;
				// The data provider is created only when the container service is registered.
				IDataTableContainer container = _workItem.Services.Get<IDataTableContainer>();
				if (container != null)
				{
					_targetDataProvider = new AmeliaDatabaseDataProvider(container);
				}
			}
		}

		/// <summary>
		/// Returns current active Job data
		/// </summary>
		public JobPropertyValue ActivedJob
		{
			// Requires a focused node. With none, _GetActiveJobNode returns null and reading Tag
			// throws; a root whose Tag is not a JobPropertyValue gives null.
			get
			{
				return _GetActiveJobNode().Tag as JobPropertyValue;
			}
		}

		/// <summary>
		/// Get/Set All Job Config
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<JobConfiguration> JobConfigs 
		{
			// Builds a new list on every call by walking the root nodes in tree order, so the
			// order reflects any Up/Down/Top/Bottom moves. A root for which _GetJobConfiguration
			// returns null is skipped.
			get
			{
				List<JobConfiguration> jobConfigs = new List<JobConfiguration>();
				TreeListNodes jobNodes=treeListJob.Nodes;
				foreach(TreeListNode jobNode in jobNodes)
				{
					JobConfiguration jobCfg = _GetJobConfiguration(jobNode);
					if (jobCfg != null)
					{
						jobConfigs.Add(jobCfg);
					}
				}
				return jobConfigs;
			}
			set
			{
				// Replaces the tree content. _AppendJob also adds each configuration object itself
				// to _lstJobConfigurations. A null value leaves the tree empty.
				treeListJob.ClearNodes();
				if (value != null)
				{
					foreach (JobConfiguration jobConfig in value)
					{
						_AppendJob(jobConfig);
					}
				}

				// Focuses the first root, so that the notification below reports it as the new
				// active job, or reports null when the list was empty.
				treeListJob.MoveFirst();
				// The previous job comes from _activeJobNode as it stands now; the new job comes
				// from the focused node and is null when there are no nodes.
				JobPropertyValue oldJob = _activeJobNode == null ? null : _activeJobNode.Tag as JobPropertyValue;
				JobPropertyValue newJob = treeListJob.FocusedNode == null ? null : treeListJob.FocusedNode.Tag as JobPropertyValue;
				OnActiveJobChanged(newJob, oldJob);
				// Adding variables or topology needs an active job, so both buttons follow whether
				// a job is focused.
				simpleButtonAddVar.Enabled = simpleButtonAddTop.Enabled = newJob==null?false:true ;

				if (treeListJob.FocusedNode != null)
				{
					// Expands only the focused first job; other loaded jobs keep the expand state
					// that AppendNode gave them.
					treeListJob.FocusedNode.ExpandAll();
				}
				
			}
		}
		#endregion
	
		#region Public methods

		/// <summary>
		/// Return Active Job Configuration
		/// </summary>
		/// <returns></returns>
		public JobConfiguration GetActiveJobConfiguration()
		{
			// Returns null when nothing is focused. Otherwise it returns the configuration of the
			// focused node's root.
			TreeListNode jobNode = _GetActiveJobNode();
			if (jobNode != null)
			{
				return _GetJobConfiguration(jobNode);
			}
			return null;
		}

		/// <summary>
		/// Clear all configuration
		/// </summary>
		public void Clear()
		{
			// Resets the tree, the stored configurations and the active node without raising any
			// event, so listeners keep their last active job until the next change.
			treeListJob.ClearNodes();
			_lstJobConfigurations.Clear();
			_activeJobNode=null;
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Editor item lists are filled once the control loads, after the designer has registered
		/// the repository items with the tree.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Items are appended, not replaced; _ClearRepositoryItem empties the same lists.
			_InitRepositoryItemDataSource();
		}

		#region Prepare UI data source

		/// <summary>
		/// Clear repository item datasource
		/// </summary>
		void _ClearRepositoryItem()
		{
			// Empties the combo item lists and detaches both lookup data sources. Columns added to
			// the lookups are left as they are.
			this.repositoryItemComboBoxBoolean.Items.Clear();
			repositoryItemSrcLookupProviderType.DataSource = null;
			repositoryItemTargetLookupProviderType.DataSource = null;
			this.repositoryItemComboBoxJobMode.Items.Clear();
			this.repositoryItemComboBoxVarType.Items.Clear();
			this.repositoryItemComboBoxTopology.Items.Clear();
		}

		/// <summary>
		/// Initial repository item datasource
		/// </summary>
		void _InitRepositoryItemDataSource()
		{
			// The boolean combo holds real bool values. A cell shows them as "True"/"False", the
			// same text that true.ToString() and false.ToString() write into the tags.
			this.repositoryItemComboBoxBoolean.Items.AddRange(new object[] {
				true,false});

			// The lookup shows each entry's Value text (the description) and stores its Key. Key
			// is the enum value, so a type cell holds a DataProviderType, not a string. That is
			// why _AddNewJob and _AppendJob put enum values into those cells.
			this.repositoryItemSrcLookupProviderType.Columns.Add(new LookUpColumnInfo("Value"));
			repositoryItemSrcLookupProviderType.DisplayMember = "Value";
			repositoryItemSrcLookupProviderType.ValueMember = "Key";
			repositoryItemSrcLookupProviderType.DataSource = EnumHelper.ToList(typeof(DataProviderType));

			this.repositoryItemTargetLookupProviderType.Columns.Add(new LookUpColumnInfo("Value"));
			repositoryItemTargetLookupProviderType.DisplayMember = "Value";
			repositoryItemTargetLookupProviderType.ValueMember = "Key";
			// The target list is built with DataProviderType.CADFile passed as an extra argument
			// to EnumHelper.ToList, so its entries can differ from the source list.
			repositoryItemTargetLookupProviderType.DataSource = EnumHelper.ToList(typeof(DataProviderType),DataProviderType.CADFile);

			//Job mode
			this.repositoryItemComboBoxJobMode.Items.AddRange(Enum.GetValues(typeof(TransferMode)));

			//Variable type
			this.repositoryItemComboBoxVarType.Items.AddRange(new object[] 
			{
				"string",
				"double",
				"int",
				"bool",
				"datetime"
			});
			//Topology Values
			this.repositoryItemComboBoxTopology.Items.AddRange(GetConstantValues<string>(typeof(ImportPropertyJobTopologyConst)));
		}

		#endregion
		#region Job
		
		/// <summary>
		/// Append a new Job to last
		/// </summary>
		void _AddNewJob(string jobName)
		{
			// The handler is detached while nodes are appended, so building the job raises no
			// active-job notification; BeginUnboundLoad and EndUnboundLoad wrap node creation in
			// one batch.
			treeListJob.FocusedNodeChanged -= treeListJob_FocusedNodeChanged;
			treeListJob.BeginUnboundLoad();
			// The job tag keeps the name in Property and the checked state as the string "True",
			// which matches the check state set just below.
			var jobJpv=new JobPropertyValue()
					{
						JobNodeType = JobNodeType.Job,
						Property = jobName,
						Value = true.ToString()
					};
			//Job Node
			TreeListNode jobNode = treeListJob.AppendNode(new object[] { jobName }, null,  jobJpv);
			// Starts checked, consistent with Value "True"; later toggles are written back by
			// treeListJob_AfterCheckNode.
			treeListJob.SetNodeCheckState(jobNode, CheckState.Checked);

			//Source
			var jpv = new JobPropertyValue() { JobNodeType = JobNodeType.JobProperty, Property = "Source", Value = string.Empty };
			// Only the Property text is given, so the Value cell starts empty, matching the empty
			// tag value.
			treeListJob.AppendNode(new object[] { jpv.Property }, jobNode, jpv);
			//SourceType
			jpv = new JobPropertyValue() { JobNodeType = JobNodeType.JobProperty, Property = "SourceType", Value = DataProviderType.ExcelFile.ToString() };
			// The tag stores the enum name as a string, while the cell gets the enum value so the
			// source lookup can find its matching Key.
			treeListJob.AppendNode(new object[] { jpv.Property, DataProviderType.ExcelFile }, jobNode, jpv);
			//SourceMask
			jpv = new JobPropertyValue() { JobNodeType = JobNodeType.JobProperty, Property = "SourceMask", Value = string.Empty };
			treeListJob.AppendNode(new object[] { jpv.Property }, jobNode, jpv);
			//Target
			var amelaDbName = _GetAmeliaDBName();
			jpv = new JobPropertyValue() { JobNodeType = JobNodeType.JobProperty, Property = "Target", Value = amelaDbName };
			treeListJob.AppendNode(new object[] { jpv.Property, jpv.Value }, jobNode, jpv);
			//TargetType
			jpv = new JobPropertyValue() { JobNodeType = JobNodeType.JobProperty, Property = "TargetType", Value = DataProviderType.AmeliaDB.ToString() };
			// The AmeliaDB target makes a new job an Import in _GetConvertMode, and
			// treeListJob_ShowingEditor then locks the Target value cell.
			treeListJob.AppendNode(new object[] { jpv.Property, DataProviderType.AmeliaDB }, jobNode, jpv);
			//TargetMask
			jpv = new JobPropertyValue() { JobNodeType = JobNodeType.JobProperty, Property = "TargetMask", Value = string.Empty };
			treeListJob.AppendNode(new object[] { jpv.Property }, jobNode, jpv);
			//JobMode
			jpv = new JobPropertyValue() { JobNodeType = JobNodeType.JobProperty, Property = "JobMode", Value = TransferMode.Update.ToString() };
			// Job mode defaults to TransferMode.Update, stored as its name.
			treeListJob.AppendNode(new object[] { jpv.Property, jpv.Value }, jobNode, jpv);

			//Variables
			var jpvVariables = new JobPropertyValue() { JobNodeType = JobNodeType.JobVariable, Property = _VariablesNodeProperty, Value = true.ToString() };
			// The Variables group starts enabled ("True") and Topology starts disabled ("False");
			// the boolean combo edits both values.
			TreeListNode variablesNode = treeListJob.AppendNode(new object[] { jpvVariables.Property, jpvVariables.Value }, jobNode, jpvVariables);

			//Topology
			var jpvTopology = new JobPropertyValue() { JobNodeType = JobNodeType.JobTopology, Property = _TopologyNodeProperty, Value = false.ToString() };
			treeListJob.AppendNode(new object[] { jpvTopology.Property, jpvTopology.Value }, jobNode, jpvTopology);

			// Expands while still inside the unbound load, so the new job shows all its properties
			// once loading ends.
			jobNode.ExpandAll();
			treeListJob.EndUnboundLoad();
			// Reattached before focusing the node below, so that focus change goes through
			// treeListJob_FocusedNodeChanged.
			treeListJob.FocusedNodeChanged += treeListJob_FocusedNodeChanged;

			// The list has no entry for this tag yet, so _GetJobConfiguration builds a
			// configuration from the nodes just appended. Storing it lets later lookups return
			// this same object.
			JobConfiguration jobConfiguration =_GetJobConfiguration(jobNode);
			_lstJobConfigurations.Add(jobConfiguration);
			// Listeners learn about the new job before it becomes the focused node.
			OnJobConfigurationChanged(NodeChangedAction.Add, jobConfiguration);
			treeListJob.FocusedNode=jobNode;
		}

		#region For Job Configuration

		/// <summary>
		/// Append a new Job notde
		/// </summary>
		void _AppendJob(JobConfiguration jobConfig)
		{
			// The handler is detached and the load is batched, as in _AddNewJob. Nodes are created
			// in a fixed order whatever the order of JobProps, and a property is appended only
			// when the configuration's indexer finds it (non-null).
			treeListJob.FocusedNodeChanged -= treeListJob_FocusedNodeChanged;
			treeListJob.BeginUnboundLoad();

			// The tag is the configuration's own Job object, so renaming or checking the job
			// writes straight into the configuration.
			TreeListNode jobNode = treeListJob.AppendNode(new object[] { jobConfig.Job.Property, jobConfig.Job.Value }, null, jobConfig.Job);
			if (jobNode != null)
			{
				// Convert.ToBoolean accepts "True"/"False" in any case and turns null into false.
				// Any other text throws FormatException.
				jobNode.CheckState = Convert.ToBoolean(jobConfig.Job.Value) ? CheckState.Checked : CheckState.Unchecked;
			}

			//Source
			var jobProp = jobConfig["Source"];
			if (jobProp != null)
			{
				treeListJob.AppendNode(new object[] { jobProp.Property, jobProp.Value }, jobNode, jobProp);
			}
			//SourceType
			var jpSourceType = jobConfig["SourceType"];
			if (jpSourceType!=null)
			{
                // If parsing fails, Enum.TryParse sets srcType to the enum's zero value,
                // overwriting the ExcelFile initializer. Numeric strings also parse.
                DataProviderType srcType = DataProviderType.ExcelFile;
                Enum.TryParse(jpSourceType.Value, out srcType);
				// The cell gets the parsed enum so it matches the lookup's Key; the tag keeps its
				// original string.
				treeListJob.AppendNode(new object[] {jpSourceType.Property,srcType}, jobNode, jpSourceType);
			}
			//SourceMask
			var jobSrcMask = jobConfig["SourceMask"];
			if (jobSrcMask != null)
			{
				treeListJob.AppendNode(new object[] { jobSrcMask.Property, jobSrcMask.Value }, jobNode, jobSrcMask);
			}
			//Target
			var jobTarget = jobConfig["Target"];
			if (jobTarget != null)
			{
				treeListJob.AppendNode(new object[] { jobTarget.Property, jobTarget.Value }, jobNode, jobTarget);
			}
			//TargetType
			var jobTargetType = jobConfig["TargetType"];
			if (jobTargetType != null)
			{
                // Same parsing as for SourceType: a value that fails to parse leaves the enum's
                // zero value in targetType.
                DataProviderType targetType = DataProviderType.ExcelFile;
                Enum.TryParse(jobTargetType.Value, out targetType);
                treeListJob.AppendNode(new object[] { jobTargetType.Property, targetType }, jobNode, jobTargetType);
			}
			//TargetMask
			var jobTargetMask = jobConfig["TargetMask"];
			if (jobTargetMask != null)
			{
				treeListJob.AppendNode(new object[] { jobTargetMask.Property, jobTargetMask.Value }, jobNode, jobTargetMask);
			}
			//JobMode
			var jobMode = jobConfig["JobMode"];
			if (jobMode!=null)
			{
				treeListJob.AppendNode(new object[] { jobMode.Property, jobMode.Value }, jobNode, jobMode);
			}

			//Variables
			var variable = jobConfig[_VariablesNodeProperty];
			// Variable items are shown only when the Variables group entry exists. They are
			// appended under it in their JobProps order.
			if (variable != null)
			{
				TreeListNode varNode = treeListJob.AppendNode(new object[] { variable.Property, variable.Value }, jobNode, variable);
				// Items are selected by node type, so every JobPropertyVariable entry lands under
				// the Variables node, wherever it sits in JobProps.
				foreach (JobPropertyValue varJp in jobConfig.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyVariable))
				{
					treeListJob.AppendNode(new object[] { varJp.Property, varJp.Value }, varNode, varJp);
				}
			}

			//Topology
			var topology = jobConfig[_TopologyNodeProperty];
			if (topology != null)
			{
				// Same rule for Topology: its items appear only if the Topology group entry
				// exists.
				TreeListNode topoNode = treeListJob.AppendNode(new object[] { topology.Property, topology.Value }, jobNode, topology);
				foreach (JobPropertyValue topologyJp in jobConfig.JobProps.FindAll(x => x.JobNodeType == JobNodeType.JobPropertyTopology))
				{
					treeListJob.AppendNode(new object[] { topologyJp.Property, topologyJp.Value }, topoNode, topologyJp);
				}
			}

			treeListJob.EndUnboundLoad();
			treeListJob.FocusedNodeChanged += treeListJob_FocusedNodeChanged;
			// The configuration object itself, not a copy, is stored, so tree tags and list
			// entries stay shared.
			_lstJobConfigurations.Add(jobConfig);
		}

		#endregion

		#endregion

		#region Variables and Topology

		/// <summary>
		/// Return Active job node
		/// </summary>
		/// <returns></returns>
		TreeListNode _GetActiveJobNode()
		{
			// The active job is the root of the focused node, whichever level the user clicked.
			return _GetJobNode(treeListJob.FocusedNode);
		}

		/// <summary>
		/// Get Job node
		/// </summary>
		/// <param name="treeNode"></param>
		/// <returns></returns>
		TreeListNode _GetJobNode(TreeListNode treeNode)
		{
			// Climbs ParentNode to the top. For example, a variable item goes to Variables and
			// then to its job. A null node returns null, and a root returns itself.
			TreeListNode activeNode = treeNode;
			if (activeNode != null)
			{
				//Go up
				while (activeNode.ParentNode != null)
				{
					activeNode = activeNode.ParentNode;
				}
			}
			return activeNode;
		}

		/// <summary>
		/// Find node
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="predicate"></param>
		/// <returns></returns>
		TreeListNode _FindNode(TreeListNode parentNode, Predicate<TreeListNode> predicate)
		{
			// Returns null for a null parent. Callers look for the Variables or Topology group,
			// which are direct children of a job node, so the predicate matches in the first pass
			// over the children.
			TreeListNode result = null;
			if (parentNode != null)
			{
				foreach (TreeListNode childNode in parentNode.Nodes)
				{
					if (predicate(childNode))
					{
						result = childNode; break;
					}
					result = _FindNode(childNode, predicate);
				}
			}
			return result;
		}

		/// <summary>
		/// Variables
		/// </summary>
		/// <returns></returns>
		TreeListNode _GetVariableNode()
		{
			// Returns null when nothing is focused, because _FindNode returns null for a null
			// parent.
			TreeListNode jobNode = _GetActiveJobNode();
			//Get Variables
			return _FindNode(jobNode, (TreeListNode x) => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobVariable);
		}

		/// <summary>
		/// Topology
		/// </summary>
		/// <returns></returns>
		TreeListNode _GetTopologyNode()
		{
			TreeListNode jobNode = _GetActiveJobNode();
			//Get Topology
			return _FindNode(jobNode, (TreeListNode x) => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobTopology);
		}

		/// <summary>
		/// Name of the model database, the Source or Target of a job of that type
		/// </summary>
		/// <returns></returns>
		string _GetAmeliaDBName()
		{
			// Resolves the container on each call, so a WorkItem set later is picked up by later
			// jobs. Without a WorkItem or container, the name is an empty string.
			IDataTableContainer container = _workItem != null ? _workItem.Services.Get<IDataTableContainer>() : null;
			return container != null ? container.DatabaseName : string.Empty;
		}

		#region implicit for Variables

		/// <summary>
		/// Add new Variable
		/// </summary>
		void _AddVariable()
		{
			// Does nothing when no job is focused. The new item starts with an empty name and
			// type, which the user fills in through the Property text editor and the variable type
			// combo.
			TreeListNode variableNode = _GetVariableNode();
			if (variableNode != null)
			{
				//Property Name in NameTable;Values with variableType
				JobPropertyValue varJobProp = new JobPropertyValue() 
				{ 
					JobNodeType = JobNodeType.JobPropertyVariable, 
					Property = string.Empty, 
					Value = string.Empty 
				};
				// Only an empty Property cell is supplied; the Value cell stays empty until a type
				// is chosen.
				treeListJob.AppendNode(new object[] { string.Empty }, variableNode, varJobProp);
				variableNode.ExpandAll();

				// Registering the item in the configuration found by reference makes the stored
				// entry, and so JobConfigs, include the new variable.
				var jobConfig = GetActiveJobConfiguration();
				if (jobConfig != null)
				{
					jobConfig.JobProps.Add(varJobProp);
				}
			}
		}

		/// <summary>
		/// Delete Variables
		/// </summary>
		void _DeleteVariable(JobPropertyValue varJobPropValue)
		{
			// Removes only the configuration entry. The caller has already removed the tree node,
			// and the configuration is looked up from whatever node is focused after that removal.
			var jobConfig = GetActiveJobConfiguration();
			if (jobConfig != null)
			{
				jobConfig.JobProps.Remove(varJobPropValue);
			}
		}
		#endregion

		/// <summary>
		/// Picks the conversion direction from the two type strings. A target of AmeliaDB means
		/// Import; otherwise a source of AmeliaDB means Export; anything else means Convert. For
		/// example, ExcelFile to AmeliaDB gives Import, AmeliaDB to ExcelFile gives Export, and
		/// AmeliaDB to AmeliaDB gives Import because the target is tested first.
		/// </summary>
		ConvertMode _GetConvertMode(JobConfiguration jobConfig)
		{
			// Import is also the result for a null configuration, an empty type value or a type
			// name that does not parse.
			ConvertMode mode = ConvertMode.Import;
			if (jobConfig != null)
			{
				// Requires both SourceType and TargetType entries; a missing entry makes the Value
				// reads below throw.
				var jpSource = jobConfig["SourceType"];
				var jpTarget = jobConfig["TargetType"];
				DataProviderType srcProvider, targetProvider;
				if (!string.IsNullOrEmpty(jpSource.Value)
					&& !string.IsNullOrEmpty(jpTarget.Value)
                    && Enum.TryParse(jpSource.Value, out srcProvider)
                    && Enum.TryParse(jpTarget.Value, out targetProvider)
					)
				{
					if (targetProvider == DataProviderType.AmeliaDB)
					{
						mode = ConvertMode.Import;
					}
					else if (srcProvider == DataProviderType.AmeliaDB)
					{
						mode = ConvertMode.Export;
					}
					else
					{
						mode = ConvertMode.Convert;
					}
				}

			}
			return mode;
		}

        #region Topology
        /// <summary>
        /// Get Values as list for IEnumerable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<T> GetConstantValues<T>(Type type)
        {
            // Gathers public static constants, inherited ones included, whose declared type is
            // exactly T. IsLiteral excludes static readonly fields. The list keeps the order in
            // which GetFields returns the fields.
            FieldInfo[] fieldInfoApi = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            return fieldInfoApi.Where(fieldInfo => fieldInfo.IsLiteral && !fieldInfo.IsInitOnly && fieldInfo.FieldType == typeof(T)).Select(fi => (T)fi.GetRawConstantValue()).ToList();
        }
        /// <summary>
        /// Returns next need added topology Property name
        /// </summary>
        /// <returns></returns>
        string _GetNextTopologyProp()
        {
            // The first constant name not yet used under the active job's Topology group is the
            // next one to add. With names X, Y, Z and existing items X and Z, the loop stops at i
            // = 1 and returns Y.
            List<string> topologyPropertyNames = this.GetConstantValues<string>(typeof(ImportPropertyJobTopologyConst));
            TreeListNode topologyNode = _GetTopologyNode();
            if (topologyNode != null)
            {
                int i;
                for (i = 0; i < topologyPropertyNames.Count; i++)
                {
                    string p = topologyPropertyNames[i];
                    bool exist = false;
                    foreach (TreeListNode topoSubNode in topologyNode.Nodes)
                    {
                        // Children are compared by their tag's Property; a child without a
                        // JobPropertyValue tag never counts as present.
                        JobPropertyValue jobProperty = topoSubNode.Tag as JobPropertyValue;
                        if (jobProperty != null)
                        {
                            if (jobProperty.Property == p)
                            {
                                exist = true;
                                break;
                            }
                        }
                    }
                    if (!exist)
                    {
                        break;
                    }
                }

                // i reaches Count only when every name already exists, so the group is full and
                // null is returned. Null is also returned when there is no active Topology group.
                if (i >= topologyPropertyNames.Count)
                {
                    return null;
                }
                else
                {
                    return topologyPropertyNames[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Topology default value
        /// </summary>
        /// <param name="topologyPropName"></param>
        /// <returns></returns>
        string _GetTopologyPropertyNameDefaultValue(string topologyPropName)
        {
            // Only SnapTolerance ("0.1") and GeoFromConnection ("False") have defaults; any other
            // name yields null, which leaves the Value cell empty.
            switch (topologyPropName)
            {
                case ImportPropertyJobTopologyConst.SnapTolerance:
                    return "0.1";
                case ImportPropertyJobTopologyConst.GeoFromConnection:
                    return false.ToString();
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Add new Topology
        /// </summary>
        void _AddTopology()
        {
            // Does nothing when no job is focused or every topology name is already used.
            TreeListNode topologyNode = _GetTopologyNode();
            if (topologyNode != null)
            {
                string topologyProp = _GetNextTopologyProp();
                if (!string.IsNullOrEmpty(topologyProp))
                {
                    //Property Name in NameTable;Values with variableType
                    string defaultVal = _GetTopologyPropertyNameDefaultValue(topologyProp);
                    JobPropertyValue topoJobProp = new JobPropertyValue() 
                    { 
                        JobNodeType = JobNodeType.JobPropertyTopology, 
                        Property = topologyProp, 
                        Value = defaultVal 
                    };
                    // The tag and the cells receive the same name and default, so they start out
                    // consistent.
                    treeListJob.AppendNode(new object[] { topologyProp, defaultVal }, topologyNode, topoJobProp);
                    topologyNode.ExpandAll();
                    // As with variables, adding to the stored configuration keeps JobConfigs in
                    // step with the tree.
                    var jobConfig = GetActiveJobConfiguration();
                    if (jobConfig != null)
                    {
                        jobConfig.JobProps.Add(topoJobProp);
                    }
                }
            }
        }
        /// <summary>
        /// Delete Topology
        /// </summary>
        void _DeleteTopology(JobPropertyValue topologyJobPropValue)
        {
            // Like _DeleteVariable, removes only the configuration entry, after the caller has
            // removed the node.
            var jobConfig = GetActiveJobConfiguration();
            if (jobConfig != null)
            {
                jobConfig.JobProps.Remove(topologyJobPropValue);
            }
        }

        #endregion

        #endregion

        #region implicit

        /// <summary>
        /// Cann't Check Variables and Topologies
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        bool _CanCheckNode(TreeListNode node)
        {
            // Only job rows have usable checkboxes. Both checkbox drawing and BeforeCheckNode ask
            // here, so the look and the behaviour agree.
            JobPropertyValue jobProp = node.Tag as JobPropertyValue;
            if (jobProp != null && jobProp.JobNodeType == JobNodeType.Job)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the job configuration of a job node
        /// </summary>
        /// <param name="jobNode"></param>
        /// <returns></returns>
        JobConfiguration _GetJobConfiguration(TreeListNode jobNode)
        {
            // First looks for a stored configuration whose Job equals the node's tag. If none is
            // found and the node is a job, it builds a new one, which is not stored: direct
            // children first (including the group entries), then Variables items, then Topology
            // items. Non-job nodes with no stored entry give null.
            JobConfiguration retVal = _lstJobConfigurations.Find(x => x.Job == jobNode.Tag as JobPropertyValue);
            JobPropertyValue jobProp = jobNode.Tag as JobPropertyValue;
            if (retVal == null && jobProp != null && jobProp.JobNodeType == JobNodeType.Job)
            {
                retVal = new JobConfiguration() { Job = jobProp };
                foreach (TreeListNode node in jobNode.Nodes)
                {
                    JobPropertyValue jobPropValue = node.Tag as JobPropertyValue;
                    if (jobPropValue != null)
                    {
                        retVal.JobProps.Add(jobPropValue);
                    }
                }
                var variableNode = _FindNode(jobNode, (TreeListNode x) => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobVariable);
                if (variableNode != null)
                {
                    foreach (TreeListNode node in variableNode.Nodes)
                    {
                        JobPropertyValue jobPropValue = node.Tag as JobPropertyValue;
                        if (jobPropValue != null)
                        {
                            retVal.JobProps.Add(jobPropValue);
                        }
                    }
                }
                var topologyNode = _FindNode(jobNode, (TreeListNode x) => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobTopology);
                if (topologyNode != null)
                {
                    foreach (TreeListNode node in topologyNode.Nodes)
                    {
                        JobPropertyValue jobPropValue = node.Tag as JobPropertyValue;
                        if (jobPropValue != null)
                        {
                            retVal.JobProps.Add(jobPropValue);
                        }
                    }
                }
            }
            return retVal;
        }

        #region Editing Mode

        /// <summary>
        /// View Mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {

            // Chooses the editor used to display each cell. Value cells depend on node type and
            // property name, and properties with no match keep the column's default editor.
            // Property cells get the topology-name combo for topology items and the plain text
            // editor otherwise.
            if (e.Column == this.columnValue)
            {
                JobPropertyValue jobData=e.Node.Tag as JobPropertyValue;
                if(jobData==null)
                {
                    return;
                }
                switch(jobData.JobNodeType)
                {
                    case JobNodeType.JobProperty:
                        // Source and Target get the browse button, which opens the file or folder
                        // dialog through repositoryItemButtonEditFileBrower_ButtonPressed.
                        if (jobData.Property == "Source" || jobData.Property == "Target")
                        {
                            e.RepositoryItem = this.repositoryItemButtonEditFileBrower;
                        }
                        else if (jobData.Property == "JobMode")
                        {
                            e.RepositoryItem = this.repositoryItemComboBoxJobMode;

                        }
                        else if (jobData.Property == "SourceType")
                        {
                            e.RepositoryItem = this.repositoryItemSrcLookupProviderType;

                        }
                        else if (jobData.Property == "TargetType")
                        {
                            e.RepositoryItem = this.repositoryItemTargetLookupProviderType;
                        }
                        else if (jobData.Property == "SourceMask" || jobData.Property == "TargetMask")
                        {
                            e.RepositoryItem = this.repositoryItemTextEditBridge;
                        }
                        break;
                    case JobNodeType.JobVariable:
                    case JobNodeType.JobTopology:
                        // Group rows store "True"/"False", so they use the boolean combo.
                        e.RepositoryItem = this.repositoryItemComboBoxBoolean;
                        break;
                    case JobNodeType.JobPropertyTopology:
                        if (jobData.Property == ImportPropertyJobTopologyConst.GeoFromConnection)
                        {
                            e.RepositoryItem = this.repositoryItemComboBoxBoolean;
                        }
                        break;
                    case JobNodeType.JobPropertyVariable:
                        // A variable's Value holds its type name, chosen from string, double, int,
                        // bool and datetime.
                        e.RepositoryItem = this.repositoryItemComboBoxVarType;
                        break;
                
                }
            }
            else if (this.columnAttr== e.Column)
            {
                JobPropertyValue jobPropData = e.Node.Tag as JobPropertyValue;
                if (jobPropData != null && jobPropData.JobNodeType == JobNodeType.JobPropertyTopology)
                {
                    e.RepositoryItem = this.repositoryItemComboBoxTopology;
                }
                else
                {
                    e.RepositoryItem = this.repositoryItemTextEditEdit;
                }
            }
        }

        /// <summary>
        /// Edit mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_CustomNodeCellEditForEditing(object sender, GetCustomNodeCellEditEventArgs e)
        {
                // Uses the same mapping as treeListJob_CustomNodeCellEdit but for the editor
                // opened while editing. The two must change together, or a cell would be edited
                // with a different editor than the one it is displayed with.
                if (e.Column == this.columnValue)
                {
                    JobPropertyValue jobData = e.Node.Tag as JobPropertyValue;
                    if (jobData == null)
                    {
                        return;
                    }
                    switch (jobData.JobNodeType)
                    {
                        case JobNodeType.JobProperty:
                            if (jobData.Property == "Source" || jobData.Property == "Target")
                            {
                                e.RepositoryItem = this.repositoryItemButtonEditFileBrower;
                            }
                            else if (jobData.Property == "JobMode")
                            {
                                e.RepositoryItem = this.repositoryItemComboBoxJobMode;

                            }
                            else if (jobData.Property == "SourceType")
                            {
                                e.RepositoryItem = this.repositoryItemSrcLookupProviderType;

                            }
                            else if (jobData.Property == "TargetType")
                            {
                                e.RepositoryItem = this.repositoryItemTargetLookupProviderType;
                            }
                            else if (jobData.Property == "SourceMask" || jobData.Property == "TargetMask")
                            {
                                e.RepositoryItem = this.repositoryItemTextEditBridge;
                            }
                            break;
                        case JobNodeType.JobVariable:
                        case JobNodeType.JobTopology:
                            e.RepositoryItem = this.repositoryItemComboBoxBoolean;
                            break;
                        case JobNodeType.JobPropertyTopology:
                            if (jobData.Property == ImportPropertyJobTopologyConst.GeoFromConnection)
                            {
                                e.RepositoryItem = this.repositoryItemComboBoxBoolean;
                            }
                            break;
                        case JobNodeType.JobPropertyVariable:
                            e.RepositoryItem = this.repositoryItemComboBoxVarType;
                            break;

                    }
                }
                else if (this.columnAttr == e.Column)
                {
                    JobPropertyValue jobPropData = e.Node.Tag as JobPropertyValue;
                    if (jobPropData != null && jobPropData.JobNodeType == JobNodeType.JobPropertyTopology)
                    {
                        e.RepositoryItem = this.repositoryItemComboBoxTopology;
                    }
                    else
                    {
                        e.RepositoryItem = this.repositoryItemTextEditEdit;
                    }
                }
        }
        #endregion
        /// <summary>
        /// Draw the check box disabled for nodes that are not jobs
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            // Job rows keep the default checkbox. Every other row is drawn disabled, to match
            // treeListJob_BeforeCheckNode, which refuses to check it.
            bool canCheck = _CanCheckNode(e.Node);
            if (canCheck)
            {
                return;
            }
            e.ObjectArgs.State = ObjectState.Disabled;
            e.Handled = true;
        }

        /// <summary>
        /// Cann't check when it is `Variables` or `Topologies`
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            // Blocks checking of every non-job row, including the Variables and Topology groups
            // and their items.
            e.CanCheck = _CanCheckNode(e.Node);
        }

        /// <summary>
        /// Looks only at root job nodes. The comparison ignores case, so "job1" blocks "Job1".
        /// </summary>
        private bool _IsJobNameExist(string jobName)
        {
            foreach (TreeListNode jobNode in treeListJob.Nodes)
            {
                JobPropertyValue jp = jobNode.Tag as JobPropertyValue;
                if (jp != null && jp.JobNodeType == JobNodeType.Job)
                {
                    if (jobName.Equals(jp.Property, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Add a new Job
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void simpleButtonAddJob_Click(object sender, EventArgs e)
        {
            // Tries Job1, Job2, ... and takes the first name not in use. With Job1 and Job3
            // present, seed 1 is taken and seed 2 gives "Job2".
            int seed = 0;
            string jobName = string.Empty;
            do
            {
                seed++;
                jobName = string.Format("Job{0}", seed);
            }
            while (_IsJobNameExist(jobName));

            _AddNewJob(jobName);

            // _AddNewJob has focused the new node. The old job comes from _activeJobNode, and
            // listeners are told about the new job; the buttons follow whether a job is focused.
            JobPropertyValue oldJob = _activeJobNode == null ? null : _activeJobNode.Tag as JobPropertyValue;
            JobPropertyValue newJob = treeListJob.FocusedNode == null ? null : treeListJob.FocusedNode.Tag as JobPropertyValue;
            OnActiveJobChanged(newJob, oldJob);
            simpleButtonAddVar.Enabled = simpleButtonAddTop.Enabled = newJob == null ? false : true;
        }

        void simpleButtonAddVar_Click(object sender, EventArgs e)
        {
            _AddVariable();
        }

        void simpleButtonAddTop_Click(object sender, EventArgs e)
        {
            _AddTopology();
        }

        /// <summary>
        /// Move Job node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void buttonEditMove_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Acts only when the focused node is itself a job root. Clicking a move button while a
            // property row is focused does nothing.
            TreeListNode jobNode = _GetActiveJobNode();
            if (jobNode != treeListJob.FocusedNode)
            {
                return;
            }
            // The designer gives each glyph button a Tag of "Up", "Top", "Down" or "Bottom"; any
            // other tag is ignored.
            string moveBy = e.Button.Tag as string;
            switch (moveBy)
            {
                case "Top":
                    {
                        // Moves and notifies only when the job is not already first. A move that
                        // would not change the order raises no event.
                        int index = treeListJob.GetNodeIndex(jobNode);
                        if (index > 0)
                        {
                            treeListJob.SetNodeIndex(jobNode, 0);
                            OnJobConfigurationChanged(NodeChangedAction.MoveTop,GetActiveJobConfiguration());
                        }
                    }
                    break;
                case "Bottom":
                    {
                        // With three jobs, index 2 is already last (2 < 3 - 1 is false), so Bottom
                        // does nothing there; index 0 moves to 2.
                        int totalCount = treeListJob.Nodes.Count;
                        int index = treeListJob.GetNodeIndex(jobNode);
                        if (index < totalCount - 1)
                        {
                            treeListJob.SetNodeIndex(jobNode, totalCount - 1);
                            OnJobConfigurationChanged(NodeChangedAction.MoveBottom, GetActiveJobConfiguration());
                        }
                    }

                    break;
                case "Up":
                    {
                        // Up from index 2 moves the job to index 1; Up from index 0 does nothing.
                        int index = treeListJob.GetNodeIndex(jobNode);
                        if (index > 0)
                        {
                            treeListJob.SetNodeIndex(jobNode, index - 1);
                            OnJobConfigurationChanged(NodeChangedAction.MoveUp, GetActiveJobConfiguration());
                        }
                    }

                    break;
                case "Down":
                    {
                        // Down from index 0 of three moves the job to index 1; from the last index
                        // nothing moves.
                        int index = treeListJob.GetNodeIndex(jobNode);
                        int totalCount = treeListJob.Nodes.Count;
                        if (index < totalCount - 1)
                        {
                            treeListJob.SetNodeIndex(jobNode, index + 1);
                            OnJobConfigurationChanged(NodeChangedAction.MoveDown, GetActiveJobConfiguration());
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Validate the snap tolerance value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Checks only the Value cell of the SnapTolerance topology item; every other edit
            // passes. Reads the focused node, so a node must be focused while an editor validates.
            JobPropertyValue jobPropData = treeListJob.FocusedNode.Tag as JobPropertyValue;
            if (jobPropData != null)
            {
                if (treeListJob.FocusedColumn == this.columnValue)
                {
                    if (jobPropData.JobNodeType == JobNodeType.JobPropertyTopology && jobPropData.Property == ImportPropertyJobTopologyConst.SnapTolerance)
                    {
                        try
                        {
                            var doubVal = Convert.ToDouble(e.Value);
                            if (doubVal <= 0)
                            {
                                e.Valid = false;
                                e.ErrorText = Resources.AdvancedImport_SnapDistance_LessThanZero;
                            }
                        }
                        catch (Exception)
                        {
                            e.Valid = false;
                            e.ErrorText = Resources.AdvancedImport_SnapDistance_Invalid;
                        }

                    }
                }
            }
        }

        void treeListJob_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            // DisplayError makes the tree show the error text set during validation instead of
            // applying another exception mode.
            e.ExceptionMode = ExceptionMode.DisplayError;
        }

        /// <summary>
        /// Set by treeListJob_Click when a job row is clicked and cleared by
        /// treeListJob_DoubleClick just before it opens the editor. A single click on a job name
        /// therefore does not start editing, and a double click does.
        /// </summary>
        bool _cancelShowingEditor = false;
        void treeListJob_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (_cancelShowingEditor)
            {
                e.Cancel = true;
            }
            else
            {
                // Requires a focused node when the editor is about to open.
                JobPropertyValue jobPropData = treeListJob.FocusedNode.Tag as JobPropertyValue;
                if (jobPropData != null)
                {
                    if (treeListJob.FocusedColumn == this.columnAttr)
                    {
                        // In the Property column only topology items, variable items and job names
                        // can be edited; fixed property names and group names cannot be renamed.
                        if (jobPropData.JobNodeType != JobNodeType.JobPropertyTopology
                            && jobPropData.JobNodeType != JobNodeType.JobPropertyVariable
                            && jobPropData.JobNodeType != JobNodeType.Job)
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        bool canShowEditor = true;

                        // When the target type is AmeliaDB, Target holds the database name filled
                        // in automatically, so its Value cell is locked.
                        if (jobPropData.JobNodeType == JobNodeType.JobProperty && jobPropData.Property == "Target")
                        {
                            JobConfiguration jobConfig = _GetJobConfiguration(_GetActiveJobNode());
                            if (jobConfig != null)
                            {
                                if (jobConfig["TargetType"].Value == DataProviderType.AmeliaDB.ToString())
                                {
                                    canShowEditor = false;
                                }
                            }
                        }

                        // The same lock applies to Source when the source type is AmeliaDB.
                        if (jobPropData.JobNodeType == JobNodeType.JobProperty && jobPropData.Property == "Source")
                        {
                            JobConfiguration jobConfig = _GetJobConfiguration(_GetActiveJobNode());
                            if (jobConfig != null)
                            {
                                if (jobConfig["SourceType"].Value == DataProviderType.AmeliaDB.ToString())
                                {
                                    canShowEditor = false;
                                }
                            }
                        }

                        // A job row's Value cell is merged into the name and never opens an
                        // editor.
                        if (jobPropData.JobNodeType == JobNodeType.Job || !canShowEditor)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        void treeListJob_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // Any node within a job resolves to that job's root, so moving between rows of one job
            // raises no notification.
            TreeListNode jobNode = _GetActiveJobNode();

            if (_activeJobNode != jobNode)
            {
                JobPropertyValue oldJob = _activeJobNode == null ? null : _activeJobNode.Tag as JobPropertyValue;

                if (jobNode != null)
                {
                    OnActiveJobChanged(jobNode.Tag as JobPropertyValue, oldJob);
                }
                else
                {
                    OnActiveJobChanged(null, oldJob);
                }
                // The add buttons are enabled only while some job is active.
                simpleButtonAddVar.Enabled = simpleButtonAddTop.Enabled = jobNode == null ? false : true ;
            }
            // Updated on every focus change, whether or not the active job changed.
            _activeJobNode = jobNode;
        }

        /// <summary>
        /// After cell value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Works on the focused row and column rather than on the event's node, so it assumes
            // the changed cell is the focused one.
            TreeListNode treeNode = this.treeListJob.FocusedNode;
            if (treeNode != null)
            {
                JobPropertyValue jobData = treeNode.Tag as JobPropertyValue; 
                if (jobData != null)
                {
                    // Reads the new value from the row's view info for the focused column.
                    DevExpress.XtraTreeList.ViewInfo.RowInfo treeRowInfo = this.treeListJob.ViewInfo.RowsInfo[this.treeListJob.FocusedNode];
                    DevExpress.XtraTreeList.ViewInfo.CellInfo cellInfo = treeRowInfo[this.treeListJob.FocusedColumn];
                            var cellValue = cellInfo.Value;
                            if (this.treeListJob.FocusedColumn == this.columnAttr)
                            {
                                // A Property edit renames the tag itself; a job rename also
                                // updates the move editor's caption and tooltip.
                                string property = cellValue.ToString();
                                jobData.Property = property;

                                if (jobData.JobNodeType == JobNodeType.Job)
                                {
                                    buttonEditMove.ToolTip = this.buttonEditMove.Text = property;//Job title
                                }
                                if (jobData.JobNodeType == JobNodeType.JobPropertyTopology)
                                {
                                    // Renaming a topology item resets its value to the new name's
                                    // default, for example "0.1" for SnapTolerance, or an empty
                                    // cell for names without a default.
                                    treeListJob.FocusedNode.SetValue(columnValue, _GetTopologyPropertyNameDefaultValue(property));
                                }
                            }
                            else if (this.treeListJob.FocusedColumn == this.columnValue)
                            {
                                if (jobData.Property != "SourceType" && jobData.Property != "TargetType")
                                {
                                    // Ordinary Value edits store the cell text in the tag.
                                    jobData.Value = cellValue.ToString();
                                }
                                else
                                {
                                    // Type rows are handled differently. jobData.Value already
                                    // holds the newly chosen type, written by
                                    // repositoryItemLookupProviderType_EditValueChanged while the
                                    // lookup was open. The paired Source or Target becomes the
                                    // database name when the type is AmeliaDB, and an empty string
                                    // otherwise. For example, changing TargetType from AmeliaDB to
                                    // ExcelFile blanks Target.
                                    string srcOrTargetValue=string.Empty;

                                    if (jobData.Value == DataProviderType.AmeliaDB.ToString())
                                    {
                                        srcOrTargetValue = _GetAmeliaDBName();
                                    } 
                                    var jobConfig = _GetJobConfiguration(_GetActiveJobNode());
                                    if (jobConfig != null)
                                    {
                                        var srcOrTargetNodeData = jobData.Property == "SourceType" ? jobConfig["Source"] : jobConfig["Target"];
                                        // Finds the paired Source or Target node among the job's
                                        // children by its tag object, not by text.
                                        TreeListNode srcOrTargetNode = _FindNode(e.Node.ParentNode, (TreeListNode x) => x.Tag == srcOrTargetNodeData);
                                        if (srcOrTargetNode != null)
                                        {
                                            srcOrTargetNode.SetValue(this.columnValue, srcOrTargetValue);
                                            srcOrTargetNodeData.Value = srcOrTargetValue;

                                            //Source has change
                                            if (srcOrTargetNodeData.Property == "Source" && JobSourceChanged != null)
                                            {
                                                // A Source reset raises JobSourceChanged so that
                                                // listeners can reload variables and topology for
                                                // the new source.
                                                JobSourceChanged(this, new DataEventArgs<string>(srcOrTargetNodeData.Value));
                                            }
                                        }
                                    }
                                }
                                //Source has change
                                if (jobData.Property == "Source" && JobSourceChanged != null)
                                {
                                    // Any direct edit of Source raises JobSourceChanged as well.
                                    JobSourceChanged(this, new DataEventArgs<string>(jobData.Value));
                                }
                            }
                }

                // UIChanged follows every change on the focused node, including changes to rows
                // without a JobPropertyValue tag.
                if (UIChanged != null)
                {
                    UIChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Select file path
        /// </summary>
        /// <param name="providerType"></param>
        /// <returns></returns>
        string _ShowFileSelectDialog(string providerType, bool isSave)
        {
            // Returns the chosen path, or null when the dialog is cancelled. Geodatabse uses the
            // folder browser. Every other type gets a file dialog filtered for that type, a save
            // dialog when isSave is true and an open dialog otherwise.
            string retVal = null;
            if (providerType == DataProviderType.Geodatabse.ToString())
            {
                LANNOLOR.Amelia.SharedComponents.FolderBrowserDialogEx folderBrowserDlg = new LANNOLOR.Amelia.SharedComponents.FolderBrowserDialogEx();
                folderBrowserDlg.Description = Resources.FolderBrowserEX_Title;
                folderBrowserDlg.ShowNewFolderButton = true;
                folderBrowserDlg.ShowEditBox = true;
                folderBrowserDlg.NewStyle = true;
                folderBrowserDlg.ShowBothFilesAndFolders = false;
                folderBrowserDlg.ShowFullPathInEditBox = true;
                // Accepts a folder only when folderBrowserDlg_Validating marks it valid.
                folderBrowserDlg.Validating += new EventHandler<LANNOLOR.Amelia.SharedComponents.FolderBrowserDialogEx.DirectoryArgs>(folderBrowserDlg_Validating);

                // The last location is kept in a "folderbrowser" file in the temp directory as
                // "DefaultPath=<parent folder>". The text is split on '=', and exactly two parts
                // are needed, so a stored path containing '=' is ignored.
                string filePath = Path.Combine(Path.GetTempPath(), "folderbrowser");
                if (File.Exists(filePath))
                {
                    var s = File.ReadAllText(filePath);
                    var t = s.Split(new char[] { '=' });
                    if (t.Length == 2)
                    {
                        folderBrowserDlg.SelectedPath = t[1];
                    }
                }

                if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
                {
                    retVal = folderBrowserDlg.SelectedPath;
                    // Stores the parent of the chosen folder, not the folder itself. Choosing
                    // C:\data\site.gdb writes "DefaultPath=C:\data".
                    var s = string.Format("DefaultPath={0}", Directory.GetParent(retVal).FullName);
                    System.IO.File.WriteAllText(filePath, s);
                }
            }
            else
            {
                //GetProvider
                DataProviderType type = DataProviderType.ExcelFile;
                // A type name that does not parse leaves the enum's zero value in type, not
                // ExcelFile.
                Enum.TryParse(providerType, out type);
                string filter = type.GetFileSelectDialogFilter();
                if (isSave)
                {
                    SaveFileDialog saveFileDlg = new SaveFileDialog();
                    saveFileDlg.Title = Resources.SimpleImportForm_Select_Data_Source;
                    // Saving may name a file that does not exist yet, unlike the open dialog,
                    // which requires an existing file.
                    saveFileDlg.CheckFileExists = false;
                    saveFileDlg.Filter = filter;
                    if (saveFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        retVal = saveFileDlg.FileName;
                    }
                    saveFileDlg.Dispose();
                }
                else
                {
                    OpenFileDialog openFileDlg = new OpenFileDialog();
                    openFileDlg.Multiselect = false;
                    openFileDlg.Title = Resources.JobConfigControl_Select_Data_Source;
                    openFileDlg.CheckFileExists = true;
                    openFileDlg.Filter = filter;

                    if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        retVal = openFileDlg.FileName;
                    }
                    openFileDlg.Dispose();
                }
            }
            return retVal;
        }

        void folderBrowserDlg_Validating(object sender, LANNOLOR.Amelia.SharedComponents.FolderBrowserDialogEx.DirectoryArgs e)
        {
            // Marks a folder valid only if it exists, is a directory and has a name ending in
            // ".gdb" (case-sensitive). Any other choice leaves ValidationResult as the dialog had
            // it.
            if (Directory.Exists(e.SelectedDirectory))
            {
                FileAttributes attr = File.GetAttributes(e.SelectedDirectory);
                if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    if (Path.GetFileName(e.SelectedDirectory).EndsWith(".gdb"))
                    {
                        e.ValidationResult = true;
                    }
                }
            }
        }

        void repositoryItemButtonEditFileBrower_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            // Requires a focused node. Only Source and Target rows react; the dialog type follows
            // the job's SourceType or TargetType, and nothing happens if that entry is missing.
            var jobProp = treeListJob.FocusedNode.Tag as JobPropertyValue;
            if (jobProp != null)
            {
                if (jobProp.Property == "Source")
                {
                    var jobConfig = GetActiveJobConfiguration();
                    if(jobConfig != null)
                    {
                        var srcType = jobConfig["SourceType"];
                        if (srcType == null) return;
                        string fileName = this._ShowFileSelectDialog(srcType.Value, false);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            try
                            {
                                var treeProp = treeListJob.FocusedNode.Tag as JobPropertyValue;
                                if (treeProp != null)
                                {
                                    //Notify Source path changed
                                    if (this.JobSourceChanged != null)
                                    {
                                        // Listeners hear about the new source path before the tag
                                        // and cell are updated.
                                        JobSourceChanged(this, new DataEventArgs<string>(fileName));
                                    }

                                    treeProp.Value = fileName;
                                    treeListJob.FocusedNode.SetValue(columnValue, fileName);
                                    
                                    // XML and ODBC sources show an extra tip after the path is
                                    // set.
                                    if (srcType.Value == DataProviderType.XMLFile.ToString())
                                    {
                                        MessageBox.Show(Resources.Import_XMLFile_CfgPath_Tip, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                                    }
                                    else if (srcType.Value == DataProviderType.ODBC.ToString())
                                    {
                                        MessageBox.Show(Resources.Import_ODBC_CfgPath_Tip, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                }
                else if (jobProp.Property == "Target")
                {
                    var jobConfig = GetActiveJobConfiguration();
                    if(jobConfig != null)
                    {
                        var targetType = jobConfig["TargetType"];
                        if (targetType == null) return;
                        // Targets use the save dialog so a new output file can be named. No
                        // JobSourceChanged is raised for targets.
                        string fileName = this._ShowFileSelectDialog(targetType.Value, true);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            try
                            {
                                jobProp.Value = fileName;
                                treeListJob.FocusedNode.SetValue(columnValue, fileName);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Check or Unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_AfterCheckNode(object sender, NodeEventArgs e)
        {
            JobPropertyValue jobPropValue = e.Node.Tag as JobPropertyValue;
            if (jobPropValue != null)
            {
                // Mirrors the check state into Value as "True" or "False". Any state other than
                // Unchecked, Indeterminate included, counts as checked.
                bool isChecked = e.Node.CheckState == CheckState.Unchecked ? false : true;
                jobPropValue.Value = isChecked.ToString();
            }
        }

        /// <summary>
        /// RightMouseButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void treeListJob_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            // Only a right click on a node opens the menu. The node is focused only when the click
            // hits a cell, not the checkbox or expand button.
            TreeListHitInfo hi = treeListJob.CalcHitInfo(e.Location);
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (hi.Node != null)
                {
                    if (hi.HitInfoType == HitInfoType.Cell)
                    {
                        treeListJob.SetFocusedNode(hi.Node);
                    }
                    JobPropertyValue jobData = hi.Node.Tag as JobPropertyValue;
                    if (jobData != null)
                    {
                        // Delete is enabled for jobs, topology items and variable items; fixed
                        // properties and the two groups cannot be removed.
                        switch (jobData.JobNodeType)
                        {
                            default:
                                this.barButtonItemDelete.Enabled = false;
                                break;
                            case JobNodeType.Job:
                            case JobNodeType.JobPropertyTopology:
                            case JobNodeType.JobPropertyVariable:
                                this.barButtonItemDelete.Enabled = true;
                                break;
                        }
                    }
                    else
                    {
                        this.barButtonItemDelete.Enabled = false;
                    }

                    //Copy&Paste
                    string msg;
                    // Copy needs a tagged row and a selection that passes _IsCopyValid; Paste is
                    // always offered.
                    this.barButtonItemCopy.Enabled =(jobData!= null && this._IsCopyValid(out msg));
                    this.barButtonItemPaste.Enabled = true;
                    
                    popupMenuJob.ShowPopup(System.Windows.Forms.Control.MousePosition);
                }
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void barButtonItemDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Works on the focused node and does nothing when its tag is not a JobPropertyValue.
            // The node is removed before the configuration is updated.
            JobPropertyValue focusedJobData = treeListJob.FocusedNode.Tag as JobPropertyValue;
            if (focusedJobData != null)
            {
                treeListJob.Nodes.Remove(treeListJob.FocusedNode);
                if (focusedJobData.JobNodeType == JobNodeType.Job)
                {
                    // A removed job raises Remove only when a stored configuration has its tag as
                    // Job.
                    var jobConfig = _lstJobConfigurations.Find(x => x.Job == focusedJobData);
                    if (jobConfig != null)
                    {
                        OnJobConfigurationChanged(NodeChangedAction.Remove, jobConfig);
                    }
                }
                else if (focusedJobData.JobNodeType == JobNodeType.JobPropertyVariable)
                {
                    _DeleteVariable(focusedJobData);
                }
                else if (focusedJobData.JobNodeType == JobNodeType.JobPropertyTopology)
                {
                    _DeleteTopology(focusedJobData);
                }
                // Any deletion of a tagged node raises UIChanged.
                if (UIChanged != null)
                {
                    UIChanged(this, new EventArgs());
                }
            }
        }

        #region OnEvents
        /// <summary>
        /// Sends the action and the affected configuration to JobConfigurationChanged subscribers,
        /// if any.
        /// </summary>
        protected void OnJobConfigurationChanged(NodeChangedAction action,JobConfiguration jobConfiguration)
        {
            if(JobConfigurationChanged!=null)
            {
                JobConfigurationChanged(this, new JobChangedArgs(action,jobConfiguration));
            }
        }

        /// <summary>
        /// The move editor shows the new job's name even without subscribers. The convert mode is
        /// raised only when ActiveJobChanged has subscribers, and it is computed from the currently
        /// focused job, not from newJobNodeData.
        /// </summary>
        protected void OnActiveJobChanged(JobPropertyValue newJobNodeData, JobPropertyValue oldJobNodeData)
        {
            this.buttonEditMove.Text=this.buttonEditMove.ToolTip = newJobNodeData == null ? string.Empty : newJobNodeData.Property;
            if (ActiveJobChanged != null)
            {
                ActiveJobChanged(this, new ActiveJobChangedArgs(newJobNodeData, oldJobNodeData));
                ConvertMode mode = _GetConvertMode(GetActiveJobConfiguration());
                OnCurrentJobConvertModeChanged(mode);
            }
        }

        /// <summary>
        /// Raised both on an active job change and on a provider type change.
        /// </summary>
        protected void OnCurrentJobConvertModeChanged(ConvertMode newMode)
        {
            //Update Conversion Mode
            if (JobConvertModeChanged != null)
            {
                JobConvertModeChanged(this, new DataEventArgs<ConvertMode>(newMode));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Change BJob Mode with Target and Source
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void repositoryItemLookupProviderType_EditValueChanged(object sender, EventArgs e)
        {
            // Shared by the source and target lookups. Sender is the lookup editor open in the
            // cell, so this runs while the user picks a value, before
            // treeListJob_CellValueChanged.
            JobPropertyValue jobPropData = treeListJob.FocusedNode.Tag as JobPropertyValue;
            object value = ((DevExpress.XtraEditors.LookUpEdit)sender).EditValue;
            if (jobPropData != null)
            {
                if (value != null)
                {
                    // The tag gets the enum name as a string, the form that _GetConvertMode and
                    // treeListJob_ShowingEditor compare against.
                    jobPropData.Value = value == null ? null : value.ToString();

                    var jobConfig = _GetJobConfiguration(_GetActiveJobNode());
                    // The cast relies on the lookup Key being a DataProviderType, as set up in
                    // _InitRepositoryItemDataSource.
                    if ((DataProviderType)value == DataProviderType.AmeliaDB)
                    {
                        if (jobConfig != null)
                        {
                            string ameliaDbName = _GetAmeliaDBName();
                            if (jobPropData.Property == "SourceType")
                            {
                                // For AmeliaDB the paired Source or Target entry gets the database
                                // name here; its cell is refreshed later in
                                // treeListJob_CellValueChanged.
                                jobConfig["Source"].Value = ameliaDbName;
                            }
                            else
                            {
                                jobConfig["Target"].Value = ameliaDbName;
                            }
                        }
                    }
                    // The mode is recomputed from the stored type strings, so
                    // Import/Export/Convert listeners react as soon as a type is picked.
                    ConvertMode newMode=_GetConvertMode(jobConfig);
                    OnCurrentJobConvertModeChanged(newMode);
                }
            }
        }

        void treeListJob_ShownEditor(object sender, EventArgs e)
        {
            // Routes key presses from the open cell editor to the same handler, so Ctrl+C and
            // Ctrl+V also work while editing. Unsubscribing first keeps a reused editor from
            // getting the handler twice.
            treeListJob.ActiveEditor.KeyDown-=new KeyEventHandler(treeListJob_KeyDown);
            treeListJob.ActiveEditor.KeyDown+=new KeyEventHandler(treeListJob_KeyDown);
        }

        #region Copy& Paste

        void treeListJob_DoubleClick(object sender, EventArgs e)
        {
            // Mouse position is in screen coordinates and is converted to tree client coordinates
            // before the hit test.
            TreeListHitInfo hitInfo = treeListJob.CalcHitInfo(treeListJob.PointToClient(Control.MousePosition));
            if (hitInfo.HitInfoType == HitInfoType.Cell)
            {
                if (hitInfo.Node != null)
                {
                    JobPropertyValue jobProp = hitInfo.Node.Tag as JobPropertyValue;
                    if (jobProp!= null && jobProp.JobNodeType == JobNodeType.Job)
                    {
                        // Only a double click on a job cell clears the flag and opens the editor,
                        // which treeListJob_ShowingEditor allows only for the job name.
                        _cancelShowingEditor = false;
                        treeListJob.ShowEditor() ;
                    }
                }
            }
        }

        void treeListJob_Click(object sender, EventArgs e)
        {
            // Decides on each click whether the next editor request should be cancelled.
            TreeListHitInfo hitInfo = treeListJob.CalcHitInfo(treeListJob.PointToClient(Control.MousePosition));
            if (hitInfo.HitInfoType == HitInfoType.Cell)
            {
                if (hitInfo.Node != null)
                {
                    JobPropertyValue jobProp = hitInfo.Node.Tag as JobPropertyValue;
                    if (jobProp != null && jobProp.JobNodeType == JobNodeType.Job)
                    {
                        // A single click on a job row blocks the editor that ShowEditorOnMouseUp
                        // would otherwise open.
                        _cancelShowingEditor = true;
                    }
                    else
                    {
                        _cancelShowingEditor = false;
                    }

                    // Records the clicked cell only when it differs from the one already stored.
                    if (this._clickedColumn != hitInfo.Column || this._clickedNode != hitInfo.Node)
                    {
                        this._clickedColumn = hitInfo.Column;
                        this._clickedNode = hitInfo.Node;
                    }
                }
            }
        }

		void treeListJob_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
            try
            {
                // Modifiers must equal Control exactly, so Ctrl+Shift+C or Ctrl+Alt+V are not
                // handled.
                if (e.Modifiers == Keys.Control)
                {
                    if (e.KeyCode == Keys.V)
                    {
                        this.PasteClipboardValue();
                    }
                    else if (e.KeyCode == Keys.C)
                    {
                        this.CopyToClipboard();
                    }
                }
            }
            catch (Exception ex)
            {
                // Copy or paste failures are shown as a warning instead of leaving the key handler
                // with an exception.
                MessageBox.Show(Resources.AdvancedImportForm_CopyPaste_Failed + ex.Message, Resources.AdvancedImportForm_CopyPaste, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
		}

        /// <summary>
        /// Keeps the first two non-empty parts and pads with "". For example, ["Source", "",
        /// "C:\in.xls"] gives ["Source", "C:\in.xls"], ["Variables"] gives ["Variables", ""], and
        /// an all-empty line gives ["", ""].
        /// </summary>
        private string[] _GetPropValue(string[] splitedArray)
        {
            List<string> valueList=new List<string>();
            for (int j = 0; j < splitedArray.Length; j++)
            {
                if (!string.IsNullOrEmpty(splitedArray[j]))
                {
                    valueList.Add(splitedArray[j]);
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
            return new string[] { valueList[0], valueList[1] };
        }
        /// <summary>
        /// Pasted type cells are matched against the descriptions the lookup displays, not against
        /// enum names. The match is exact and case-sensitive; when nothing matches it returns false
        /// with ExcelFile in providerType.
        /// </summary>
        private bool _TryGetProviderTypeByDesc(string description,out DataProviderType providerType)
        {
            providerType = DataProviderType.ExcelFile;
            IList dataSource=EnumHelper.ToList(typeof(DataProviderType));
            bool IsGeted=false;

            foreach (KeyValuePair<Enum, string> item in dataSource)
            {
                if (item.Value == description)
                {
                   providerType=(DataProviderType)item.Key;
                   IsGeted = true;
                    break;
                }
            }
            return IsGeted;
        }

        /// <summary>
        /// Pastes tab-separated text into the focused node's job. Lines not starting with a tab are
        /// "name&lt;TAB&gt;value" and are matched to direct children of the job; tab-indented lines
        /// after Variables or Topology are items of that group. Unmatched names are ignored and the
        /// job row is never changed. Requires a focused node. For example,
        /// "Source&lt;TAB&gt;C:\in.xls" followed by "Variables&lt;TAB&gt;True" and
        /// "&lt;TAB&gt;Name&lt;TAB&gt;string" sets Source, enables Variables and updates or adds
        /// the variable Name with type string.
        /// </summary>
        private void PasteClipboardValue()
        {
            IDataObject iData = Clipboard.GetDataObject();
            // Determines whether data can be pasted in this manner.
            if (iData != null && iData.GetDataPresent(DataFormats.Text))
            {
                string copyText = iData.GetData(DataFormats.Text).ToString();
                var jobNode = _GetJobNode(treeListJob.FocusedNode);
                //Job Configuration does not change;treeListJob is updated
                string[] allLines = copyText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                if (allLines.Length > 0)
                {
                    for (int i = 0; i < allLines.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(allLines[i]) && !allLines[i].StartsWith("\t"))
                        {
                            //lines with no Tab at firt 
                            //if not a property name;ignore it ,else if Variables/Topology,then find the Variables/Topology
                            string[] propValue = _GetPropValue(allLines[i].Split('\t'));

                            // Matches the property name exactly against the tag's Property of each
                            // direct child.
                            TreeListNode propDataNode = jobNode.Nodes.ToList().Find(x => ((JobPropertyValue)x.Tag).Property == propValue[0]);

                            if (propDataNode != null)//Property
                            {
                                JobPropertyValue jpv = propDataNode.Tag as JobPropertyValue;
                                if (jpv != null)
                                {
                                    // Type rows convert the description back to the enum. An
                                    // unknown description skips the row, and a known one sets the
                                    // tag string and the cell enum.
                                    if (jpv.Property == "TargetType" || jpv.Property == "SourceType")//Job Property
                                    {
                                        DataProviderType provider;
                                        if (!this._TryGetProviderTypeByDesc(propValue[1],out provider))
                                        {
                                            continue;
                                        }
                                        jpv.Value = provider.ToString();
                                        propDataNode.SetValue(columnValue, provider);
                                        continue;
                                    }
                                }
                                //Others
                                if (jpv != null)
                                {
                                    jpv.Value = propValue[1];
                                }
                                // Other rows, including the group rows, get the pasted text in
                                // both tag and cell.
                                propDataNode.SetValue(columnValue, propValue[1]);

                                
                                //--Variables
                                if (((JobPropertyValue)propDataNode.Tag).Property == _VariablesNodeProperty)
                                {
                                    // Consumes the following indented lines until the next
                                    // non-indented one. The outer loop still visits those lines
                                    // later but skips them because they start with a tab.
                                    for (int j = i + 1; j < allLines.Length; j++)
                                    {
                                        string currVarLine = allLines[j];
                                        if (!currVarLine.StartsWith("\t"))
                                        {
                                            break;
                                        }
                                        // The leading tabs and surrounding spaces are stripped.
                                        // "\tName\tstring" becomes ["Name", "string"], and lines
                                        // missing a name or value are skipped.
                                        string[] varPropValue = currVarLine.TrimStart('\t').Trim(' ').Split('\t');
                                        //find Variable Node or Variable is not exist,add new
                                        TreeListNode varNode = propDataNode.Nodes.ToList().Find(x => ((JobPropertyValue)x.Tag).Property == varPropValue[0]);
                                        if (varPropValue.Length > 1 && !string.IsNullOrEmpty(varPropValue[0]) && !string.IsNullOrEmpty(varPropValue[1]))
                                        {
                                            if (varNode != null)
                                            {
                                                ((JobPropertyValue)varNode.Tag).Value = varPropValue[1];
                                                varNode.SetValue(columnValue, varPropValue[1]);
                                            }
                                            else//New node
                                            {
                                                JobPropertyValue varJobProp = new JobPropertyValue()
                                                {
                                                    JobNodeType = JobNodeType.JobPropertyVariable,
                                                    Property = varPropValue[0],
                                                    Value = varPropValue[1]
                                                };
                                                treeListJob.AppendNode(new object[] { varPropValue[0], varPropValue[1] }, propDataNode, varJobProp);
                                                propDataNode.ExpandAll();

                                                // A newly added variable is also registered in the
                                                // active configuration, as in _AddVariable.
                                                var jobConfig = GetActiveJobConfiguration();
                                                if (jobConfig != null)
                                                {
                                                    jobConfig.JobProps.Add(varJobProp);
                                                }
                                            }
                                        }
                                    }
                                }
                                //Source has change
                                if (jpv!=null&&jpv.Property == "Source" && JobSourceChanged != null)
                                {
                                    // A pasted Source raises JobSourceChanged with the new value.
                                    JobSourceChanged(this, new DataEventArgs<string>(jpv.Value));
                                }
                                //--Topology
                                if (((JobPropertyValue)propDataNode.Tag).Property == _TopologyNodeProperty)
                                {
                                    for (int j = i + 1; j < allLines.Length; j++)
                                    {
                                        string currTopoLine = allLines[j];
                                        if (!currTopoLine.StartsWith("\t"))//New item
                                        {
                                            break;
                                        }
                                        // Topology items are parsed the same way as variables, and
                                        // new names are appended even if they are not among the
                                        // topology constants.
                                        string[] topoPropValue = currTopoLine.TrimStart('\t').Trim(' ').Split('\t');
                                        //find Topology Node or Topology is not exist,add new
                                        TreeListNode topoNode = propDataNode.Nodes.ToList().Find(x => ((JobPropertyValue)x.Tag).Property == topoPropValue[0]);
                                        if (topoPropValue.Length > 1 && !string.IsNullOrEmpty(topoPropValue[0]) && !string.IsNullOrEmpty(topoPropValue[1]))
                                        {
                                            if (topoNode != null)
                                            {
                                                ((JobPropertyValue)topoNode.Tag).Value = topoPropValue[1];
                                                topoNode.SetValue(columnValue, topoPropValue[1]);
                                            }
                                            else//New node
                                            {
                                                JobPropertyValue topoJobProp = new JobPropertyValue()
                                                {
                                                    JobNodeType = JobNodeType.JobPropertyTopology,
                                                    Property = topoPropValue[0],
                                                    Value = topoPropValue[1]
                                                };
                                                treeListJob.AppendNode(new object[] { topoPropValue[0], topoPropValue[1] }, propDataNode, topoJobProp);
                                                propDataNode.ExpandAll();
                                                var jobConfig = GetActiveJobConfiguration();
                                                if (jobConfig != null)
                                                {
                                                    jobConfig.JobProps.Add(topoJobProp);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rules for copying: no job rows may be selected; all selected rows must belong to one
        /// job; variable items need their Variables group selected, and topology items need their
        /// Topology group selected. An empty selection passes. For example, Source plus a variable
        /// item without Variables fails with the must-select-Variables message.
        /// </summary>
        private bool _IsCopyValid(out string msg)
        {
            msg = null;
            TreeListMultiSelection selectedNodes = treeListJob.Selection;
            var selectedNodesList = new List<TreeListNode>();
            foreach (TreeListNode node in selectedNodes)
            {
                selectedNodesList.Add(node);
            }
            //Cannot select job node
            TreeListNode jobNode = selectedNodesList.Find(x => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.Job);
            if (jobNode != null)
            {
                msg = Resources.JobCopy_Cannot_SelectJobNode;
                return false;
            }
            else
            {

                //More than One Job selected
                if (selectedNodesList.Count > 0)
                {
                    // Each selected row's root is compared with the root of the first selected
                    // row; any other root fails the check.
                    var initJob = _GetJobNode(selectedNodesList[0]);
                    for (int i = 1; i < selectedNodesList.Count; i++)
                    {
                        if (_GetJobNode(selectedNodesList[i]) != initJob)
                        {
                            msg = Resources.JobCopy_Only_Copy_OneJob;
                            return false;
                        }
                    }
                }
                //Variables and Topology
                TreeListNode vars = selectedNodesList.Find(x => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobPropertyVariable);
                if (vars != null)//Select Variables values must be include Variables or Variable
                {
                    if (selectedNodesList.Find(x => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobVariable) == null)
                    {
                        msg = Resources.JobCopy_MustSelectVariableNode;
                        return false;
                    }
                }
                //Topology
                TreeListNode topos = selectedNodesList.Find(x => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobPropertyTopology);
                if (topos != null)
                {
                    if (selectedNodesList.Find(x => ((JobPropertyValue)x.Tag).JobNodeType == JobNodeType.JobTopology) == null)
                    {
                        msg = Resources.JobCopy_MustSelectTopologyNode;
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Do Copy Operation
        /// </summary>
        private void CopyToClipboard()
        {
            string msg;
            if (!_IsCopyValid(out msg))
            {
                MessageBox.Show(msg, Resources.Import_Amelia_Caption, MessageBoxButtons.OK);
                return;
            }

            // After validation, the selected rows are copied by TreeListSelectionHelper, tagged
            // with the job copy flag.
            TreeListSelectionHelper.CopySelectedToClipboard(JobSectionCopyPasteFlag.JobCopyOperationFlag,this.treeListJob);
        }

        /// <summary>
        /// The menu item and Ctrl+C share CopyToClipboard, so the same validation message applies.
        /// </summary>
        void barButtonItemCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.CopyToClipboard();
        }

        /// <summary>
        /// The menu item uses the same paste as Ctrl+V.
        /// </summary>
        void barButtonItemPaste_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.PasteClipboardValue();
        }

        #endregion
        #endregion
	}

}
