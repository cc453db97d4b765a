/*
 * Drives the simple import form through its named controls as a user would: verifying a mapping,
 * running it into the model, previewing converted values, and saving and loading a mapping file.
 * The constructor writes a two-row pipes.xlsx, passes its path to Answer and clicks the source
 * field's first button, so every test starts with that spreadsheet as source.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;
using LANNOLOR.Amelia.Tools.ImportUI;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using LANNOLOR.Amelia.Tools.ImportUI.UserControls;
using Microsoft.Practices.CompositeUI;
using Xunit;
using static ImportUI.Tests.ImportEngineTests;

namespace ImportUI.Tests
{
    /// <summary>
    /// The Import manager as the shell opens it, with an Excel source chosen in its file dialog.
    /// </summary>
    public class SimpleImportFormTests : TestShell
    {
        private readonly SimpleImportForm _view;
        private readonly ImportMappingGrid _grid;

        public SimpleImportFormTests()
        {
            WorkItem workItem;
            _view = Open<SimpleImportForm>("Import Manager", out workItem);
            _grid = Part<ImportMappingGrid>(_view, "importMappingGrid");
            // The spreadsheet holds N7 at (1, 2) and N8 at (3, 4), values the tests read back from
            // the grid and the model.
            new SpreadsheetParser(PathOf("pipes.xlsx")).SaveData(Pipes(new[] { "ID", "X:Double", "Y:Double" },
                new object[] { "N7", 1.0, 2.0 }, new object[] { "N8", 3.0, 4.0 }));
            var source = Part<ButtonEdit>(_view, "buttonEditSource");
            Answer(PathOf("pipes.xlsx"));
            source.PerformClick(source.Properties.Buttons[0]);
        }

        private string _Verify()
        {
            // Clicks Verify and returns the report text, which the tests search for messages.
            Part<BarButtonItem>(_view, "barButtonVarify").PerformClick();
            return Part<RichEditControl>(_view, "richEditControl").Text;
        }

        [Fact]
        public void VerifyReportsAnEmptyTargetAndASourceFieldMappedTwice()
        {
            var target = Part<LookUpEdit>(_view, "comboBoxEditTarget");
            // With a spreadsheet file as the target type, the report holds the not-specified
            // message.
            target.EditValue = DataProviderType.ExcelFile;
            Assert.Contains(Resources.SimpleImportForm_Source_or_target_data_is_not_specified, _Verify());

            target.EditValue = DataProviderType.AmeliaDB;
            // ID feeds both MUID and Description, which Verify reports as one source field mapped
            // twice.
            _grid.SetTreeData(Definition("Pipes", "am_Node", Field("ID", "MUID"), Field("ID", "Description")));
            Assert.Contains(string.Format(Resources.SimpleImportForm_Source_field_mapped_more_than_once, "ID", "Pipes"), _Verify());
            // A failed verification leaves Run disabled.
            Assert.False(Part<BarButtonItem>(_view, "barButtonRun").Enabled);
        }

        [Fact]
        public void VerifiedMappingRunsIntoTheModel()
        {
            _grid.SetTreeData(Definition("Pipes", "am_Node", Field("ID", "MUID"), Field("X", "X"), Field("Y", "Y")));
            // Verify comes before Run here, since Run is disabled after a failed verification.
            _Verify();
            Part<BarButtonItem>(_view, "barButtonRun").PerformClick();

            DataTable nodes = Database.DataSource.GetRows("am_Node");
            // N8's X 3 and Y 4 become POINT (3 4).
            Assert.Equal("POINT (3 4)", nodes.Rows.Find("N8")["geometry"]);
            // The five rows are the model's three nodes plus N7 and N8.
            Assert.Equal(5, nodes.Rows.Count);
        }

        [Fact]
        public void UpdateAfterVerifyPreviewsTheConvertedValuesInTheGrid()
        {
            _grid.SetTreeData(Definition("Pipes", "am_Node", Field("ID", "MUID"), Field("X", "X"), Field("Y", "Y")));
            _Verify();
            Part<BarButtonItem>(_view, "barButtonUpdate").PerformClick();

            var tree = Part<CellMergeTreeList>(_grid, "cellMergeTreeList");
            TreeListNode first = tree.Nodes[0].FirstNode;
            // The preview columns of the first child node hold N7 with its X and Y as the text "1"
            // and "2", not as numbers.
            Assert.Equal(new object[] { "N7", "1", "2" }, tree.Columns.Cast<TreeListColumn>().Where(x => x.Caption == Resources.Import_Grid_Preview_Title)
                                                               .Select(x => first.GetValue(x)));
        }

        [Fact]
        public void SavedMappingLoadsBackTheSame()
        {
            _grid.SetTreeData(Definition("Pipes", "am_Node", Field("ID", "MUID"), Field(null, "Description", "'pipe ' + ID")));
            Answer(PathOf("mapping.xml"));
            Part<BarButtonItem>(_view, "barButtonSave").PerformClick();

            WorkItem workItem;
            SimpleImportForm loaded = Open<SimpleImportForm>("Import Manager", out workItem);
            Answer(PathOf("mapping.xml"));
            Part<BarButtonItem>(loaded, "barButtonLoad").PerformClick();

            // Comparing the serialized mapping lists checks every field, expressions included, in
            // one step.
            Assert.Equal(_Xml(_grid), _Xml(Part<ImportMappingGrid>(loaded, "importMappingGrid")));
            // The reloaded source shows the file name only, not the full path in the temporary
            // folder.
            Assert.Equal("pipes.xlsx", Part<ButtonEdit>(loaded, "buttonEditSource").Text);
        }

        private static string _Xml(ImportMappingGrid grid)
        {
            var writer = new StringWriter();
            // XmlSerializer turns the grid's mappings into text, so two grids compare by value.
            new XmlSerializer(typeof(System.Collections.Generic.List<TableFieldsDefinition>)).Serialize(writer, grid.GetTableFieldsMappings());
            return writer.ToString();
        }
    }
}
