/*
 * Checks the spatial file parsers on files the Ogr2Ogr helper makes from GeoJSON. Shapefiles are
 * read with or without reprojection and written from WKT, X and Y, or line-end columns. CAD
 * drawings are read as one table per layer and refuse writing, and file geodatabases are both read
 * and written. Tables that are read put the WKT geometry column first, followed by the attributes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;
using Xunit;

namespace ImportUI.Tests
{
    public class ShapeFileDataParserTests : TempFolder
    {
        /// <summary>
        /// Mercator on the WGS 84 spheroid in metres; a parser built with it returns projected
        /// coordinates.
        /// </summary>
        private const string Mercator = "PROJCS[\"merc\",GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],"
            + "PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Mercator_1SP\"],UNIT[\"metre\",1]]";

        [Fact]
        public void ReadsAttributesAndGeometryIntoTheMapProjection()
        {
            Ogr2Ogr(PathOf("nodes.shp"), Features(Feature("\"name\":\"a\",\"depth\":2.5", "Point", "[10,50]"), Feature("\"name\":\"b\",\"depth\":null", "Point", "[11,51]")));

            // Without a projection the geometry comes back as stored, and the table is named after
            // the file.
            DataTable table = new ShapeFileDataParser(PathOf("nodes.shp"), null).ParseData().Tables.Cast<DataTable>().Single();
            Assert.Equal("nodes", table.TableName);
            Assert.Equal(new[] { "geometry", "name", "depth" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "POINT (10 50)", "a", 2.5 }, table.Rows[0].ItemArray);
            // A null attribute comes back as DBNull.
            Assert.Equal(new object[] { "POINT (11 51)", "b", DBNull.Value }, table.Rows[1].ItemArray);

            object projected = new ShapeFileDataParser(PathOf("nodes.shp"), Mercator).ParseData().Tables[0].Rows[0]["geometry"];
            // 10° east becomes 6378137 × 10 × 0.0174532925 ≈ 1113194.9 metres.
            Assert.StartsWith("POINT (1113194.9", (string)projected);
        }

        [Fact]
        public void SaveDataTakesTheGeometryFromWktOrXYOrLineEnds()
        {
            var cases = new[]
            {
                new { Columns = new[] { "geometry" }, Values = new object[] { "LINESTRING (0 0,1 1,2 0)" }, Geometry = "LINESTRING (0 0,1 1,2 0)" },
                new { Columns = new[] { "X", "Y" }, Values = new object[] { 1.0, 2.0 }, Geometry = "POINT (1 2)" },
                new { Columns = new[] { "FromX", "FromY", "ToX", "ToY" }, Values = new object[] { 0, 0, 3, 4 }, Geometry = "LINESTRING (0 0,3 4)" },
            };
            foreach (var c in cases)
            {
                DataSet ds = new DataSet();
                DataTable table = ds.Tables.Add();
                table.Columns.Add("name");
                // Each column takes the type of its case's first value, so the line-end columns
                // are ints.
                c.Columns.ToList().ForEach(name => table.Columns.Add(name, c.Values[0].GetType()));
                table.Rows.Add(new object[] { "a" }.Concat(c.Values).ToArray());
                // Each case writes its own file, named after its first coordinate column.
                ShapeFileDataParser parser = new ShapeFileDataParser(PathOf(c.Columns[0] + ".shp"), Mercator);

                parser.SaveData(ds);

                // Only geometry and name come back, because the coordinate columns build the
                // geometry and are not stored as attributes.
                Assert.Equal(new object[] { c.Geometry, "a" }, parser.ParseData().Tables[0].Rows[0].ItemArray);
            }
        }

        [Fact]
        public void AShapeFileWithoutFeaturesFails()
        {
            Ogr2Ogr(PathOf("blank.shp"), Features());

            // A file with no features fails with InvalidDataException instead of giving an empty
            // table.
            Exception ex = Assert.Throws<InvalidDataException>(() => new ShapeFileDataParser(PathOf("blank.shp"), null).ParseData());
            Assert.Contains("has no features", ex.Message);
        }
    }

    public class DwgDataParserTests : TempFolder
    {
        [Fact]
        public void ReadsOneTablePerCadLayerAndIsNoTarget()
        {
            Ogr2Ogr(PathOf("plan.dxf"), Features(
                Feature("\"Layer\":\"Pipes\"", "LineString", "[[0,0],[1,1]]"),
                Feature("\"Layer\":\"Nodes\"", "Point", "[1,1]"),
                Feature("\"Layer\":\"Pipes\"", "LineString", "[[1,1],[2,2]]")));
            DwgDataParser parser = new DwgDataParser(PathOf("plan.dxf"));

            DataSet ds = parser.ParseData();

            // There is one table per layer, in the order the layers first appear, and both Pipes
            // lines land in one table.
            Assert.Equal(new[] { "Pipes", "Nodes" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(new[] { "LINESTRING (0 0,1 1)", "LINESTRING (1 1,2 2)" }, ds.Tables["Pipes"].Rows.Cast<DataRow>().Select(r => r["geometry"]));
            Assert.Equal("POINT (1 1)", ds.Tables["Nodes"].Rows.Cast<DataRow>().Single()["geometry"]);
            // Drawings are read-only, and SaveData throws NotSupportedException.
            Assert.Throws<NotSupportedException>(() => parser.SaveData(ds));
        }
    }

    public class GeoDatabaseDataParserTests : TempFolder
    {
        [Fact]
        public void ReadsFeatureClassesAndWritesTablesAsFeatureClasses()
        {
            Ogr2Ogr(PathOf("net.gdb"), Features(Feature("\"name\":\"a\",\"n\":7", "Point", "[1,2]")));
            GeoDatabaseDataParser parser = new GeoDatabaseDataParser(PathOf("net.gdb"));

            DataTable read = parser.ParseData().Tables.Cast<DataTable>().Single();
            // The feature class takes the name of the GeoJSON file that the helper writes.
            Assert.Equal("features", read.TableName);
            // The integer attribute keeps its int type.
            Assert.Equal(new object[] { "POINT (1 2)", "a", 7 }, read.Rows[0].ItemArray);

            DataSet ds = new DataSet();
            DataTable links = ds.Tables.Add("links");
            links.Columns.Add("FromX", typeof(double));
            links.Columns.Add("FromY", typeof(double));
            links.Columns.Add("ToX", typeof(double));
            links.Columns.Add("ToY", typeof(double));
            links.Columns.Add("built", typeof(DateTime));
            links.Rows.Add(0, 0, 3, 4, new DateTime(2024, 1, 2, 10, 30, 0));
            ds.Tables.Add("plain").Columns.Add("n", typeof(int));
            ds.Tables["plain"].Rows.Add(5);
            // The target folder has to exist before the first save.
            GeoDatabaseDataParser target = new GeoDatabaseDataParser(Directory.CreateDirectory(PathOf("new.gdb")).FullName);
            target.SaveData(ds);
            // After saving twice there is still one row per table, so a second save replaces the
            // data instead of adding to it.
            target.SaveData(ds);

            DataSet back = target.ParseData();
            Assert.Equal(new[] { "links", "plain" }, back.Tables.Cast<DataTable>().Select(t => t.TableName));
            // The line ends become a one-part multiline and the date and time survive the round
            // trip; the coordinate columns are not read back.
            Assert.Equal(new object[] { "MULTILINESTRING ((0 0,3 4))", new DateTime(2024, 1, 2, 10, 30, 0) }, back.Tables["links"].Rows.Cast<DataRow>().Single().ItemArray);
            // A table without coordinate columns is stored with its attributes alone.
            Assert.Equal(new object[] { 5 }, back.Tables["plain"].Rows.Cast<DataRow>().Single().ItemArray);
        }
    }
}
