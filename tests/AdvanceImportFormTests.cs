/*
 * Drives the Advanced import manager through its own controls, the way a user would. Each test
 * opens the view through the test shell, finds editors and buttons by control name with Part, adds
 * jobs and sections by pressing their buttons, and sets tree cells with Edit. The helpers build on
 * each other. _Open fills the three fields that _AddJob, _SetSource, _SetTarget and _AddSection
 * then use, so every test calls it first. _CompleteJob joins _SetSource and _AddSection into a job
 * that can be checked and run. Results are read from the error log in the temp folder, button
 * states, open forms, the model database, or the configurations the editors return.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;
using LANNOLOR.Amelia.Tools.ImportUI;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.SharedComponents.Forms;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using LANNOLOR.Amelia.Tools.ImportUI.UserControls;
using Microsoft.Practices.CompositeUI;
using Xunit;
using static ImportUI.Tests.ImportEngineTests;

namespace ImportUI.Tests
{
    /// <summary>
    /// The Advanced import manager as the shell opens it, its jobs and sections made in its editors.
    /// </summary>
    public class AdvanceImportFormTests : TestShell
    {
        /// <summary>
        /// Set by _Open. A second call in the same test, as in the save-and-load test, points all
        /// three fields at the newly opened view.
        /// </summary>
        private AdvanceImportForm _view;
        private JobConfigControl _jobs;
        private CellMergeTreeList _jobTree;

        /// <summary>
        /// Opens the view by its caption, then looks up the job editor and its tree by control
        /// name. The work item it returns is not used further.
        /// </summary>
        private void _Open()
        {
            WorkItem workItem;
            _view = Open<AdvanceImportForm>("Advanced import manager", out workItem);
            _jobs = Part<JobConfigControl>(_view, "jobConfigControl1");
            _jobTree = Part<CellMergeTreeList>(_jobs, "treeListJob");
        }

        /// <summary>
        /// Presses the add button and takes the last root node as the new job, so new jobs are
        /// expected at the end of the tree.
        /// </summary>
        private TreeListNode _AddJob()
        {
            Part<SimpleButton>(_jobs, "simpleButtonAddJob").PerformClick();
            return _jobTree.Nodes.Last();
        }

        /// <summary>Opens the view with a new job; gives its section editor, holding one new section.</summary>
        private TableConfigControl _OpenWithASection()
        {
            _Open();
            // The job is added first, so the section added next belongs to it.
            _AddJob();
            var sections = Part<TableConfigControl>(_view, "tableConfigControl1");
            Part<SimpleButton>(sections, "simpleButtonAddSection").PerformClick();
            return sections;
        }

        /// <summary>
        /// Finds a child row by the Property of its Tag. The tag is read dynamically because job
        /// rows and section rows carry different tag types, such as JobPropertyValue and
        /// TablePropertyValue. First throws when no such row exists, which fails the test.
        /// </summary>
        private static TreeListNode _Row(TreeListNode parent, string property)
        {
            return parent.Nodes.Cast<TreeListNode>().First(x => ((dynamic)x.Tag).Property == property);
        }

        /// <summary>
        /// Clicks a toolbar item of the view by its name, such as barButtonCheck or barButtonRun.
        /// </summary>
        private void _Click(string barItem)
        {
            Part<BarButtonItem>(_view, barItem).PerformClick();
        }

        /// <summary>Completes a new job: an Excel source and a section that maps its ID to am_Curve's MUID.</summary>
        private void _CompleteJob(TreeListNode job, string file = "pipes.xlsx")
        {
            // With the defaults, the job reads pipes.xlsx and its one section fills am_Curve rows
            // whose MUID comes from column ID, so C7 and C8.
            _SetSource(job, file);
            _AddSection("am_Curve", "MUID", "ID");
        }

        /// <summary>Writes the Excel file (sheet Pipes: ID, X) and browses to it as the job's source.</summary>
        private void _SetSource(TreeListNode job, string file)
        {
            // The workbook is written before the browse, so the chosen file exists when the job
            // takes it. It holds the rows C7 with X 1.0 and C8 with X 2.0.
            new SpreadsheetParser(PathOf(file)).SaveData(Pipes(new[] { "ID", "X:Double" }, new object[] { "C7", 1.0 }, new object[] { "C8", 2.0 }));
            // No value is given for this cell; its value comes from the browse button opened just
            // below.
            Edit(_jobTree, _Row(job, "Source"), Part<TreeListColumn>(_jobs, "columnValue"), null);
            _jobTree.ShowEditor();
            var browse = (ButtonEdit)_jobTree.ActiveEditor;
            // The path is handed to Answer before the browse button is pressed.
            Answer(PathOf(file));
            browse.PerformClick(browse.Properties.Buttons[0]);
        }

        /// <summary>
        /// Sets the job's target type first and its path second, both in the value column.
        /// </summary>
        private void _SetTarget(TreeListNode job, DataProviderType type, string path)
        {
            Edit(_jobTree, _Row(job, "TargetType"), Part<TreeListColumn>(_jobs, "columnValue"), type);
            Edit(_jobTree, _Row(job, "Target"), Part<TreeListColumn>(_jobs, "columnValue"), path);
        }

        /// <summary>Adds a section of the active job from Pipes into the target (none: the file), with one assignment.</summary>
        private void _AddSection(string target, string property, string value)
        {
            // Each call adds a new section and edits the last root node, so repeated calls make
            // several sections in the active job.
            var sections = Part<TableConfigControl>(_view, "tableConfigControl1");
            var sectionTree = Part<CellMergeTreeList>(sections, "treeListTable");
            var valueColumn = Part<TreeListColumn>(sections, "treeListColumnValue");
            Part<SimpleButton>(sections, "simpleButtonAddSection").PerformClick();
            TreeListNode section = sectionTree.Nodes.Last();
            Edit(sectionTree, _Row(section, "Source"), valueColumn, "Pipes");
            // A null target leaves the Target row unedited.
            if (target != null)
                Edit(sectionTree, _Row(section, "Target"), valueColumn, target);
            Part<SimpleButton>(sections, "simpleButtonAddAssign").PerformClick();
            // The new assignment is taken as the last child of the Assignment row. Its property is
            // set before its value.
            TreeListNode assignment = _Row(section, "Assignment").Nodes.Cast<TreeListNode>().Last();
            Edit(sectionTree, assignment, Part<TreeListColumn>(sections, "treeListColumnProperty"), property);
            Edit(sectionTree, assignment, valueColumn, value);
        }

        /// <summary>
        /// An empty job fails the check with the empty-source message in the log and leaves Run
        /// disabled. Once the job is completed, Check passes and Run imports the sheet.
        /// </summary>
        [Fact]
        public void VerifyNamesAnEmptyJobSourceAndPassesTheCompletedJobWhichRuns()
        {
            _Open();
            TreeListNode job = _AddJob();
            _Click("barButtonCheck");
            Assert.Contains(Resources.AdvancedImportForm_JobSource_Empty, File.ReadAllText(Path.Combine(Path.GetTempPath(), "error.log")));
            Assert.False(Part<BarButtonItem>(_view, "barButtonRun").Enabled);

            _CompleteJob(job);
            _Click("barButtonCheck");
            // The OK answer is set up before Run is pressed.
            Answer("OK");
            _Click("barButtonRun");

            // C8 is the second sheet row, so finding it by key shows the run went past the first
            // row.
            Assert.NotNull(Database.DataSource.GetRows("am_Curve").Rows.Find("C8"));
        }

        /// <summary>
        /// Two sections into one shapefile give a warning, not an error: the message is logged, the
        /// log button turns orange and Run stays enabled.
        /// </summary>
        [Fact]
        public void VerifyOfAShapefileTargetWithTwoSectionsLogsItsWarningInOrange()
        {
            _Open();
            TreeListNode job = _AddJob();
            _SetTarget(job, DataProviderType.ShapeFile, PathOf("out.shp"));
            _SetSource(job, "pipes.xlsx");
            // Both sections pass null as their target, so both write into the shapefile itself.
            _AddSection(null, "ID", "ID");
            _AddSection(null, "X", "X");
            _Click("barButtonCheck");

            Assert.Contains(Resources.AdvancedImportForm_ShapeTarget_More1Table, File.ReadAllText(Path.Combine(Path.GetTempPath(), "error.log")));
            Assert.Equal(Color.Orange, Part<BarButtonItem>(_view, "barButtonItemErrorLog").ItemAppearance.Normal.BackColor);
            Assert.True(Part<BarButtonItem>(_view, "barButtonRun").Enabled);
        }

        /// <summary>
        /// One job is removed and its source deleted, and the other job's file is rewritten with
        /// the single row C9. C9 in am_Curve shows that the reload read the remaining job's new
        /// data.
        /// </summary>
        [Fact]
        public void ReloadAfterAJobWhoseSourceIsGoneWasRemovedReloadsTheOtherJob()
        {
            _Open();
            TreeListNode removed = _AddJob();
            _CompleteJob(removed, "gone.xlsx");
            _CompleteJob(_AddJob());
            _jobTree.FocusedNode = removed;
            Part<BarButtonItem>(_jobs, "barButtonItemDelete").PerformClick();
            // The file is deleted only after its job is removed from the view.
            File.Delete(PathOf("gone.xlsx"));
            new SpreadsheetParser(PathOf("pipes.xlsx")).SaveData(Pipes(new[] { "ID" }, new object[] { "C9" }));

            // The timer that Answer returns is stopped once the reload is done, before Check and
            // Run set up their own answers.
            Timer loadError = Answer("OK");
            _Click("barButtonItemReload");
            loadError.Stop();
            _Click("barButtonCheck");
            Answer("OK");
            _Click("barButtonRun");

            Assert.NotNull(Database.DataSource.GetRows("am_Curve").Rows.Find("C9"));
        }

        [Fact]
        public void TargetPreviewAndRunWhoseConversionFailsLeaveNoProgressWindowOpen()
        {
            _Open();
            TreeListNode job = _AddJob();
            _SetTarget(job, DataProviderType.XMLFile, PathOf("out.xml"));
            _SetSource(job, "pipes.xlsx");
            // Both sections write field V of Out: first numbers, then text that is no number.
            _AddSection("Out", "V", "X");
            _AddSection("Out", "V", "ID");
            _Click("barButtonCheck");

            Answer("OK");
            // Both the target preview and the run pass through the failing conversion. After each
            // one, no ProgressBarForm may remain open.
            _Click("barButtonItemTargetPreview");
            Assert.Empty(Application.OpenForms.OfType<ProgressBarForm>());

            Answer("OK");
            _Click("barButtonRun");
            Assert.Empty(Application.OpenForms.OfType<ProgressBarForm>());
        }

        /// <summary>
        /// After Check, the target preview opens a FormShowSource with one tab per target table.
        /// The am_Curve grid must hold C7 and C8 in sheet order.
        /// </summary>
        [Fact]
        public void TargetPreviewAfterCheckShowsTheActiveJobsConvertedRows()
        {
            _Open();
            _CompleteJob(_AddJob());
            _Click("barButtonCheck");
            _Click("barButtonItemTargetPreview");

            var tabs = Application.OpenForms.OfType<FormShowSource>().Single().Controls.OfType<XtraTabControl>().Single();
            // The tab is matched by prefix because its caption also carries the row count, as
            // FormShowSourceTests shows.
            var grid = (DataGridView)tabs.TabPages.Cast<TabPage>().Single(x => x.Text.StartsWith("am_Curve")).Controls[0];
            // The grid's blank new row, if present, is skipped.
            Assert.Equal(new object[] { "C7", "C8" }, grid.Rows.Cast<DataGridViewRow>().Where(x => !x.IsNewRow).Select(x => x.Cells["MUID"].Value));
        }

        [Fact]
        public void SavedJobFileLoadsBackIntoANewViewWithItsJobsSectionsAndValues()
        {
            _Open();
            TreeListNode job = _AddJob();
            // JobMode is set by hand before the job is completed, so a value that was edited, not
            // just filled in, is checked after the load.
            Edit(_jobTree, _Row(job, "JobMode"), Part<TreeListColumn>(_jobs, "columnValue"), "Replace");
            _CompleteJob(job);
            Answer(PathOf("jobs.xml"));
            _Click("barButtonSave");

            // A second _Open replaces the fields with a new view, so the load is checked in a view
            // that never held the job.
            _Open();
            Answer(PathOf("jobs.xml"));
            _Click("barButtonLoad");

            JobConfiguration loaded = _jobs.GetActiveJobConfiguration();
            SectionConfiguration section = Part<TableConfigControl>(_view, "tableConfigControl1").GetCurrentJobSections().Single();
            // Job1 is the name of the first job added.
            Assert.Equal(new[] { "Job1", "Replace", PathOf("pipes.xlsx") }, new[] { loaded.Job.Property, loaded["JobMode"].Value, loaded["Source"].Value });
            Assert.Equal(new[] { "Pipes", "am_Curve", "ID" },
                         new[] { section["Source"].Value, section["Target"].Value, section.GetAllPropertyValuesByType(TableNodeType.Field).Single().Value });
        }

        [Fact]
        public void DeletedLastAssignmentOfASectionIsGoneFromThatSection()
        {
            _Open();
            _AddJob();
            var sections = Part<TableConfigControl>(_view, "tableConfigControl1");
            var sectionTree = Part<CellMergeTreeList>(sections, "treeListTable");
            Part<SimpleButton>(sections, "simpleButtonAddSection").PerformClick();
            Part<SimpleButton>(sections, "simpleButtonAddAssign").PerformClick();
            TreeListNode assignment = sectionTree.FocusedNode;
            // A second section is added, which moves the focus; the assignment is then focused
            // again by hand before Delete.
            Part<SimpleButton>(sections, "simpleButtonAddSection").PerformClick();

            sectionTree.FocusedNode = assignment;
            Part<BarButtonItem>(sections, "barButtonItemDelete").PerformClick();

            // The deleted assignment's tag must be gone from the first section's properties, not
            // just from the tree.
            Assert.DoesNotContain(assignment.Tag, sections.GetCurrentJobSections()[0].SectionProps);
        }

        [Fact]
        public void SectionOptionsAddedFromTheMenuAreKeptOnceInTheSection()
        {
            TableConfigControl sections = _OpenWithASection();
            // Load target in cache once, Save target after conversion twice
            Part<BarButtonItem>(sections, "barButtonItem4").PerformClick();
            Part<BarButtonItem>(sections, "barButtonItem5").PerformClick();
            Part<BarButtonItem>(sections, "barButtonItem5").PerformClick();

            // SaveTarget was added twice but must appear only once, both as a tree row and in the
            // section properties, after LoadCache.
            TreeListNode section = Part<CellMergeTreeList>(sections, "treeListTable").Nodes.Single();
            Assert.Single(section.Nodes.Cast<TreeListNode>(), x => ((TablePropertyValue)x.Tag).Property == "SaveTarget");
            Assert.Equal(new[] { "LoadCache", "SaveTarget" }, sections.GetCurrentJobSections().Single().SectionProps
                                                                     .Select(x => x.Property).Where(x => x == "LoadCache" || x == "SaveTarget"));
        }

        [Fact]
        public void SectionTargetAndAssignmentAreEditedInAShellWithoutAModelDatabase()
        {
            // Null is registered as the database service before the view opens, so the section
            // editor is built with no model database.
            RootWorkItem.Services.Add<IDataTableContainer>(null);
            TableConfigControl sections = _OpenWithASection();
            Part<SimpleButton>(sections, "simpleButtonAddAssign").PerformClick();
            var sectionTree = Part<CellMergeTreeList>(sections, "treeListTable");
            TreeListNode section = sectionTree.Nodes.Single();
            Edit(sectionTree, _Row(section, "Target"), Part<TreeListColumn>(sections, "treeListColumnValue"), "am_Curve");
            // The first child of the Assignment row is the assignment added just above.
            Edit(sectionTree, _Row(section, "Assignment").FirstNode, Part<TreeListColumn>(sections, "treeListColumnProperty"), "MUID");

            SectionConfiguration edited = sections.GetCurrentJobSections().Single();
            Assert.Equal(new[] { "am_Curve", "MUID" }, new[] { edited["Target"].Value, edited.GetAllPropertyValuesByType(TableNodeType.Field).Single().Property });
        }

        [Fact]
        public void JobFileSavedAfterAMoveKeepsTheMovedOrder()
        {
            _Open();
            _AddJob();
            // The second job is focused and moved up, so it becomes the first.
            _jobTree.FocusedNode = _AddJob();
            var move = Part<ButtonEdit>(_jobs, "buttonEditMove");
            move.PerformClick(move.Properties.Buttons.First(x => (string)x.Tag == "Up"));
            Answer(PathOf("jobs.xml"));
            _Click("barButtonSave");

            using (var reader = new StreamReader(PathOf("jobs.xml")))
            {
                // The file is read back with the form's own AdvanceJobs type, so the order checked
                // is the order written to disk.
                var saved = (AdvanceImportForm.AdvanceJobs)new XmlSerializer(typeof(AdvanceImportForm.AdvanceJobs)).Deserialize(reader);
                Assert.Equal(new[] { "Job2", "Job1" }, saved.Jobs.Select(x => x.JobConfig.Job.Property));
            }
        }

        [Fact]
        public void CopiedJobRowsPasteBackWithTheirVariables()
        {
            // Runs on an STA thread, as the Windows Forms clipboard requires.
            OnStaThread(() =>
            {
                _Open();
                TreeListNode job = _AddJob();
                Part<SimpleButton>(_jobs, "simpleButtonAddVar").PerformClick();
                TreeListNode variables = _Row(job, "Variables");
                TreeListNode variable = variables.Nodes.Cast<TreeListNode>().Single();
                Edit(_jobTree, variable, Part<TreeListColumn>(_jobs, "columnAttr"), "rate");
                Edit(_jobTree, variable, Part<TreeListColumn>(_jobs, "columnValue"), "double");
                _jobTree.Selection.Clear();
                // Both the Variables row and its variable are selected, so the copy carries the
                // parent row together with its child.
                _jobTree.Selection.Add(new ArrayList { variables, variable });
                Part<BarButtonItem>(_jobs, "barButtonItemCopy").PerformClick();

                _jobTree.FocusedNode = _AddJob();
                Part<BarButtonItem>(_jobs, "barButtonItemPaste").PerformClick();

                // The paste went into the second job, which was focused just before it. The pasted
                // variable must keep the copied name and type.
                JobPropertyValue pasted = _jobs.GetActiveJobConfiguration().JobProps.Single(x => x.JobNodeType == JobNodeType.JobPropertyVariable);
                Assert.Equal(new[] { "Job2", "rate", "double" }, new[] { _jobs.GetActiveJobConfiguration().Job.Property, pasted.Property, pasted.Value });
                return 0;
            });
        }

        [Fact]
        public void PasteDeleteAndMoveOnAnEmptySectionTreeChangeNothing()
        {
            OnStaThread(() =>
            {
                _Open();
                _AddJob();
                var sections = Part<TableConfigControl>(_view, "tableConfigControl1");
                // Tab-separated text is put on the clipboard so that Paste has content. With no
                // section in the job, Paste, Delete and Move must all leave the job with no
                // sections.
                Clipboard.SetText("Sort\tID");
                Part<BarButtonItem>(sections, "barButtonItemPaste").PerformClick();
                Part<BarButtonItem>(sections, "barButtonItemDelete").PerformClick();
                var move = Part<ButtonEdit>(sections, "buttonEditMove");
                move.PerformClick(move.Properties.Buttons.First(x => (string)x.Tag == "Up"));

                Assert.Empty(sections.GetCurrentJobSections());
                return 0;
            });
        }
    }
}
