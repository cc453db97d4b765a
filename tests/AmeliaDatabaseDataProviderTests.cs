using System.Data;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Services;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using Xunit;
using static ImportUI.Tests.ImportEngineTests;

namespace ImportUI.Tests
{
    /// <summary>
    /// The model database as the module's data provider, over a copy of the stand-in's file.
    /// </summary>
    public class AmeliaDatabaseDataProviderTests : TempFolder
    {
        private readonly ModelDatabase _model;

        public AmeliaDatabaseDataProviderTests()
        {
            _model = CopyOfModel();
        }

        [Fact]
        public void ListsFieldsWithTheCoordinatesOfPointAndLinkTablesAndTheirUnitsAndTypes()
        {
            var provider = new AmeliaDatabaseDataProvider(_model);

            var nodeFields = provider.GetTableFieldNames("am_Node");
            Assert.Contains("GroundLevel", nodeFields);
            Assert.DoesNotContain("Depth", nodeFields);
            // Coordinate fields and geometry come last: X, Y and geometry for point tables; From
            // and To coordinates, then geometry, for links. am_Curve gets no geometry.
            Assert.Equal(new[] { "X", "Y", "geometry" }, nodeFields.Skip(nodeFields.Count - 3));
            var linkFields = provider.GetTableFieldNames("am_Link");
            Assert.Equal(new[] { "FromX", "FromY", "ToX", "ToY", "geometry" }, linkFields.Skip(linkFields.Count - 5));
            Assert.DoesNotContain("geometry", provider.GetTableFieldNames("am_Curve"));

            // The lower-case name groundlevel still finds GroundLevel. Both it and X report metres
            // as [m].
            Assert.Equal("[m]", provider.GetFieldUnit("am_Node", "groundlevel"));
            Assert.Equal("[m]", provider.GetFieldUnit("am_Node", "X"));
            Assert.Equal(DbType.Int32, provider.GetFieldDataType("am_Node", "NodeType"));
            Assert.Equal(DbType.Double, provider.GetFieldDataType("am_Node", "Y"));
        }

        [Fact]
        public void CodesDomainAndStatusColumnsAndEmptiesWhatItCannotCode()
        {
            var provider = new AmeliaDatabaseDataProvider(_model);
            Converter converter = Converter.CreateConvert(
                Definition("Pipes", "am_Node", Field("ID", "MUID"), Field("Kind", "NodeType"), Field("State", "LevelStatus")), TransferMode.Append);
            DataSet preview = provider.CreatePreviewDatasetSchema(converter);
            DataTable nodes = preview.Tables["am_Node"];
            nodes.Rows.Add("N1", "2", "1");
            nodes.Rows.Add("N2", "Outlet", "Estimated");
            nodes.Rows.Add("N3", "9", "Broken");

            // Row N1 holds the codes 2 and 1, which become Basin and Measured. N2 already holds
            // names and is left as is. N3 holds values with no match, and both become DBNull.
            provider.FieldCodeDataSet(preview);

            Assert.Equal(new object[] { "N1", "Basin", "Measured" }, nodes.Rows[0].ItemArray);
            Assert.Equal(new object[] { "N2", "Outlet", "Estimated" }, nodes.Rows[1].ItemArray);
            Assert.Equal(new object[] { "N3", System.DBNull.Value, System.DBNull.Value }, nodes.Rows[2].ItemArray);
        }
    }
}
