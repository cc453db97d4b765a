/*
 * Runs conversions against a copy of the model database that TempFolder makes afresh for each
 * test, so writes by one test never reach another. It covers the three transfer modes with point
 * geometry, validation messages, the model's link table as a source, and the field types of
 * spreadsheet columns mapped to model targets. It also covers whole jobs built from configuration
 * rows. The assertions rely on the copy starting with nodes N1 to N3, curves C1 and C2, and L2 as
 * the second link, as the expected lists show.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Services;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;
using Xunit;
using static ImportUI.Tests.ImportEngineTests;

namespace ImportUI.Tests
{
    /// <summary>
    /// Conversions into and out of the model database stand-in, loaded from a copy of its shipped file.
    /// </summary>
    public class ModelImportTests : TempFolder
    {
        private readonly ModelDatabase _model;

        public ModelImportTests()
        {
            _model = CopyOfModel();
        }

        private List<string> _Muids(string table)
        {
            // Returns the MUIDs in the table's row order, which is what the mode and sort tests
            // check.
            return _model.DataSource.GetRows(table).Rows.Cast<DataRow>().Select(x => (string)x["MUID"]).ToList();
        }

        private DataRow _Row(string table, string muid)
        {
            // Rows.Find looks up by the table's primary key, here given a MUID, and returns null
            // when no row matches.
            return _model.DataSource.GetRows(table).Rows.Find(muid);
        }

        /// <summary>
        /// Append adds N9 after the existing nodes. Update changes N1 in place and adds N9, so the
        /// order stays N1 N2 N3 N9. Replace leaves only the source rows.
        /// </summary>
        [Theory]
        [InlineData(TransferMode.Append, "N9", "N1 N2 N3 N9")]
        [InlineData(TransferMode.Update, "N1 N9", "N1 N2 N3 N9")]
        [InlineData(TransferMode.Replace, "N9", "N9")]
        public void ConvertsIntoAModelTableByTransferModeBuildingTheGeometry(TransferMode mode, string sourceMuids, string modelMuids)
        {
            string[] muids = sourceMuids.Split(' ');
            DataSet source = Pipes(new[] { "ID", "X:Double", "Y:Double", "Size:Double" },
                                   muids.Select((x, i) => new object[] { x, 10.0 + i, 20.0, 0.5 }).ToArray());
            Converter converter = Converter.CreateConvert(
                Definition("Pipes", "am_Node", Field("ID", "MUID"), Field("X", "X"), Field("Y", "Y"), Field("Size", "Diameter")), mode);
            // Geometry is switched on when the model target type demands it, so the mapped X and Y
            // fill the geometry column.
            converter.GeometryEnable = Converter.IsGeoMandatory(DataProviderType.AmeliaDB.ToString());

            converter.Convert(new ADataSet { Data = source }, new ADataSet { Data = _model }, mode);

            Assert.Equal(modelMuids.Split(' '), _Muids("am_Node"));
            Assert.Equal(muids.Length, converter.MappingGroups[0].EffectedImportedDataCount);
            for (int i = 0; i < muids.Length; i++)
            {
                DataRow row = _Row("am_Node", muids[i]);
                // The expected WKT is built from integer text, so X 11.0 reads as POINT (11 20);
                // Size lands in Diameter.
                Assert.Equal(new object[] { 0.5, "POINT (" + (10 + i) + " 20)" }, new[] { row["Diameter"], row["geometry"] });
            }
        }

        [Fact]
        public void ValidationReportsMissingFieldBadExpressionAndDuplicateMuidAndPassesAGoodMapping()
        {
            // Both rows share the MUID C7, which validation must flag as a duplicate.
            DataSet source = Pipes(new[] { "ID", "Level:Double" }, new object[] { "C7", 1.0 }, new object[] { "C7", 2.0 });
            // Nope is not a source column and "Level +* 2" does not parse, which gives the other
            // two errors.
            Converter bad = Converter.CreateConvert(Definition("Pipes", "am_Curve", Field("ID", "MUID"), Field("Nope", "Description"),
                                                               Field(null, "MaxLevel", "Level +* 2")), TransferMode.Update);

            List<ValidationMessage> messages;
            Assert.False(bad.Validation(new ADataSet { Data = source }, new ADataSet { Data = _model }, out messages));

            Assert.Contains(new ValidationMessage(MsgPriority.Error, string.Format(Resources.SimpleImportForm_Source_field_does_not_exist, "Pipes.Nope")), messages);
            // Only the start of the message is matched, so any text the validator adds after the
            // formatted part is allowed.
            Assert.Contains(messages, x => x.Message.StartsWith(string.Format(Resources.SimpleImportForm_Expression_is_not_valid, "Level +* 2")));
            ValidationMessage duplicate = messages.Single(x => x.Message == string.Format(Resources.SimpleImportForm_Muid_Mapping_Error, "C7", 2));
            // The duplicate message carries the offending MUID in its Muids list.
            Assert.Equal(new[] { "C7" }, duplicate.Muids);

            // Renaming the second row removes the duplicate before the good mapping is checked.
            source.Tables[0].Rows[1]["ID"] = "C8";
            Converter good = Converter.CreateConvert(Definition("Pipes", "am_Curve", Field("ID", "MUID"), Field(null, "MaxLevel", "Level * 2")),
                                                     TransferMode.Update);
            Assert.True(good.Validation(new ADataSet { Data = source }, new ADataSet { Data = _model }, out messages));
            Assert.Empty(messages);
            // Validation leaves the model unchanged, so the curve table still holds only C1 and
            // C2.
            Assert.Equal(new[] { "C1", "C2" }, _Muids("am_Curve"));
        }

        [Fact]
        public void ModelLinkTableAsSourceGivesItsEndCoordinates()
        {
            Converter converter = Converter.CreateConvert(
                Definition("am_Link", "Pipes", Field("MUID", "ID"), Field("FromX", "FromX"), Field("ToY", "ToY")), TransferMode.Update);
            ADataSet target = new ADataSet();

            converter.Convert(new ADataSet { Data = _model }, target, TransferMode.Update);

            // The second output row is L2, with FromX and ToY taken from the model's link table.
            Assert.Equal(new object[] { "L2", 500150.0, 6200120.0 }, ((DataSet)target.Data).Tables["Pipes"].Rows[1].ItemArray);
        }

        [Fact]
        public void ExcelFieldsTakeTheTypesOfTheirModelTargets()
        {
            // Three spreadsheet columns are mapped to model node columns, and Name is left
            // unmapped.
            TableFieldsMapping mapping = new TableFieldsMapping("Sheet1", "am_Node");
            mapping.FieldsMapping.Add("Size", "Diameter");
            mapping.FieldsMapping.Add("Kind", "NodeType");
            mapping.FieldsMapping.Add("East", "X");
            // The provider gets the model as its reference data, and mapped columns take their
            // types from it.
            AmeliaSpreadsheetDataProvider provider = new AmeliaSpreadsheetDataProvider(
                PathOf("nodes.xlsx"), new ADataSet { Data = _model }, new List<TableFieldsMapping> { mapping });

            // Mapped columns take the DbType of their model target: Diameter and X as Double,
            // NodeType as Int32. The unmapped Name stays String.
            Assert.Equal(new[] { DbType.Double, DbType.Int32, DbType.Double, DbType.String },
                         new[] { "Size", "Kind", "East", "Name" }.Select(x => provider.GetFieldDataType("Sheet1", x)).ToArray());
        }

        private static JobPropertyValue _JobRow(JobNodeType type, string property, string value)
        {
            return new JobPropertyValue { JobNodeType = type, Property = property, Value = value };
        }

        /// <summary>
        /// Builds one section: a header row carrying the name and the enabled flag as "True" or
        /// "False", then Source and Target properties, then one entry per row.
        /// </summary>
        private static SectionConfiguration _Section(string name, bool enabled, string source, string target, params string[] rows)
        {
            SectionConfiguration section = new SectionConfiguration
            {
                Section = new TablePropertyValue { TableNodeType = TableNodeType.Section, Property = name, Value = enabled.ToString() }
            };
            section.SectionProps.Add(new TablePropertyValue { TableNodeType = TableNodeType.Property, Property = "Source", Value = source });
            section.SectionProps.Add(new TablePropertyValue { TableNodeType = TableNodeType.Property, Property = "Target", Value = target });
            foreach (string row in rows)
            {
                // "Property=Value" for a property, "target<-source" for an assignment
                string[] assignment = row.Split(new[] { "<-" }, System.StringSplitOptions.None);
                // Both splits run on every row, and only the '=' result is used for
                // non-assignments. Such a row must contain '=' or property[1] throws, and a value
                // holding a second '=' keeps only the text before it.
                string[] property = row.Split('=');
                section.SectionProps.Add(assignment.Length == 2
                    ? new TablePropertyValue { TableNodeType = TableNodeType.Field, Property = assignment[0], Value = assignment[1] }
                    : new TablePropertyValue { TableNodeType = TableNodeType.Property, Property = property[0], Value = property[1] });
            }
            return section;
        }

        [Fact]
        public void JobConvertsItsEnabledSectionsInOrderWithTheJobsModeFilterSortAndTopology()
        {
            // The job's settings apply to every section: the model as target, Append as the mode,
            // and the topology rows.
            JobConfiguration job = new JobConfiguration { Job = _JobRow(JobNodeType.Job, "Job1", "True") };
            job.JobProps.Add(_JobRow(JobNodeType.JobProperty, "TargetType", "AmeliaDB"));
            job.JobProps.Add(_JobRow(JobNodeType.JobProperty, "JobMode", "Append"));
            job.JobProps.Add(_JobRow(JobNodeType.JobTopology, "Topology", "True"));
            job.JobProps.Add(_JobRow(JobNodeType.JobPropertyTopology, ImportPropertyJobTopologyConst.GeoFromConnection, "True"));
            List<SectionConfiguration> sections = new List<SectionConfiguration>
            {
                _Section("nodes", true, "Pipes", "am_Node", "Filter=Size > 1", "Sort=ID DESC", "MUID<-ID", "X<-X", "Y<-Y"),
                _Section("links", true, "Links", "am_Link", "MUID<-ID", "FromNode<-Up", "ToNode<-Down"),
                _Section("curves", false, "Pipes", "am_Curve", "MUID<-ID")
            };
            DataSet source = Pipes(new[] { "ID", "X:Double", "Y:Double", "Size:Double" },
                                   new object[] { "N7", 1.0, 1.0, 0.5 }, new object[] { "N8", 2.0, 2.0, 1.5 }, new object[] { "N9", 3.0, 3.0, 2.0 });
            // Copy detaches the table from its first DataSet, since a DataTable can belong to only
            // one set. The rename avoids a clash with the Pipes table already there.
            DataTable links = Pipes(new[] { "ID", "Up", "Down" }, new object[] { "L9", "N9", "N8" }).Tables[0].Copy();
            links.TableName = "Links";
            source.Tables.Add(links);

            Converter converter = Converter.CreateConvert(job, sections);
            converter.Convert(new ADataSet { Data = source }, new ADataSet { Data = _model }, converter.TransferMode);

            // N9 and N8 are appended after N1 to N3 in the sorted order.
            Assert.Equal(new[] { "N1", "N2", "N3", "N9", "N8" }, _Muids("am_Node"));
            // L9 runs from N9 to N8, so its line goes from (3 3) to (2 2), the coordinates the
            // nodes section has just written. This relies on the nodes section running first.
            Assert.Equal("LINESTRING (3 3, 2 2)", _Row("am_Link", "L9")["geometry"]);
            Assert.Equal(new[] { "C1", "C2" }, _Muids("am_Curve"));
        }

        [Fact]
        public void EachSectionConvertsByItsOwnSelectionMode()
        {
            JobConfiguration job = new JobConfiguration { Job = _JobRow(JobNodeType.Job, "Job1", "True") };
            job.JobProps.Add(_JobRow(JobNodeType.JobProperty, "TargetType", "AmeliaDB"));
            // The job asks for Replace, but each section's SelectionMode takes its place.
            job.JobProps.Add(_JobRow(JobNodeType.JobProperty, "JobMode", "Replace"));
            List<SectionConfiguration> sections = new List<SectionConfiguration>
            {
                _Section("curves", true, "Pipes", "am_Curve", "SelectionMode=Update", "MUID<-ID", "MaxLevel<-Level"),
                _Section("nodes", true, "Pipes", "am_Node", "SelectionMode=Append", "MUID<-ID")
            };
            // One source row, C1 with Level 7, feeds both sections.
            DataSet source = Pipes(new[] { "ID", "Level:Double" }, new object[] { "C1", 7.0 });

            Converter converter = Converter.CreateConvert(job, sections);
            converter.Convert(new ADataSet { Data = source }, new ADataSet { Data = _model }, converter.TransferMode);

            Assert.Equal(new[] { "C1", "C2" }, _Muids("am_Curve"));
            // Update rewrites C1's MaxLevel and keeps C2.
            Assert.Equal(7.0, _Row("am_Curve", "C1")["MaxLevel"]);
            // Append adds C1 as a new node instead of replacing the node table.
            Assert.Equal(new[] { "N1", "N2", "N3", "C1" }, _Muids("am_Node"));
        }
    }
}
