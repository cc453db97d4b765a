/*
 * Round-trips data through three parsers over files in a temp folder: a spreadsheet, an ODBC
 * connection file over SQLite, and an XML file with its pfs file. A last test checks the message a
 * parser gives when its source is missing. Each test writes its input with its own library, reads
 * it with ParseData, writes it with SaveData, and reads it back. A value passes only if it
 * survives both directions.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace ImportUI.Tests
{
    public class SpreadsheetParserTests : TempFolder
    {
        [Fact]
        public void ReadsOneTablePerSheetWithCellTypesAndWritesXlsAndXlsx()
        {
            XSSFWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Pipes");
            string[] columns = { "name", "length", "open", "laid" };
            IRow header = sheet.CreateRow(0);
            for (int i = 0; i < columns.Length; i++)
            {
                header.CreateCell(i).SetCellValue(columns[i]);
            }
            IRow row = sheet.CreateRow(1);
            row.CreateCell(0).SetCellValue("a");
            row.CreateCell(1).SetCellValue(1.5);
            row.CreateCell(2).SetCellValue(true);
            row.CreateCell(3).SetCellValue(new DateTime(2024, 1, 2));
            row.GetCell(3).CellStyle = workbook.CreateCellStyle();
            // A workbook stores dates as numbers. This format marks the cell as a date, so the
            // test expects a DateTime back.
            row.GetCell(3).CellStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-mm-dd");
            workbook.CreateSheet("Nodes").CreateRow(0).CreateCell(0).SetCellValue("id");
            using (FileStream stream = File.Create(PathOf("in.xlsx")))
            {
                workbook.Write(stream);
            }
            // Cell types must come through as string, double, bool and DateTime, and the
            // empty-looking Nodes sheet still becomes a table with its one column.
            object[] expected = { "a", 1.5, true, new DateTime(2024, 1, 2) };

            DataSet ds = new SpreadsheetParser(PathOf("in.xlsx")).ParseData();

            Assert.Equal(new[] { "Pipes", "Nodes" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(columns, ds.Tables[0].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(expected, ds.Tables[0].Rows.Cast<DataRow>().Single().ItemArray);
            Assert.Equal("id", ds.Tables[1].Columns.Cast<DataColumn>().Single().ColumnName);
            // The same DataSet is written and read back in both the older xls format and xlsx.
            foreach (string file in new[] { "out.xls", "out.xlsx" })
            {
                SpreadsheetParser target = new SpreadsheetParser(PathOf(file));
                target.SaveData(ds);
                DataSet back = target.ParseData();
                Assert.Equal(expected, back.Tables["Pipes"].Rows.Cast<DataRow>().Single().ItemArray);
                Assert.Equal("id", back.Tables["Nodes"].Columns.Cast<DataColumn>().Single().ColumnName);
            }
        }
    }

    public class ODBCDataParserTests : TempFolder
    {
        [Fact]
        public void ReadsEveryTableAndSavesIntoExistingAndNewTables()
        {
            string connectionString = "Driver=SQLite3;Database=" + PathOf("net.db");
            using (OdbcConnection connection = new OdbcConnection(connectionString))
            {
                connection.Open();
                new OdbcCommand("CREATE TABLE pipes (name VARCHAR(20), length FLOAT)", connection).ExecuteNonQuery();
                OdbcCommand insert = new OdbcCommand("INSERT INTO pipes VALUES (?, ?)", connection);
                insert.Parameters.AddWithValue("name", "a");
                insert.Parameters.AddWithValue("length", 1.5);
                insert.ExecuteNonQuery();
            }
            // The .odbc file holds only the connection string, and the parser is given the path to
            // that file.
            File.WriteAllText(PathOf("net.odbc"), connectionString);
            ODBCDataParser parser = new ODBCDataParser(PathOf("net.odbc"));

            DataSet ds = parser.ParseData();
            Assert.Equal("pipes", ds.Tables.Cast<DataTable>().Single().TableName);
            Assert.Equal(new object[] { "a", 1.5 }, ds.Tables[0].Rows.Cast<DataRow>().Single().ItemArray);

            // The apostrophe in the changed name tests saving quoted text. The new nodes table,
            // with int and DateTime columns, tests saving into a table the database does not yet
            // have.
            ds.Tables[0].Rows[0]["name"] = "it's";
            DataTable nodes = ds.Tables.Add("nodes");
            nodes.Columns.Add("id", typeof(int));
            nodes.Columns.Add("laid", typeof(DateTime));
            nodes.Rows.Add(7, new DateTime(2024, 1, 2, 10, 30, 0));
            parser.SaveData(ds);

            DataSet back = parser.ParseData();
            // The changed row is saved as a further row, so the table holds the old name a
            // followed by the new one.
            Assert.Equal(new object[] { "a", "it's" }, back.Tables["pipes"].Rows.Cast<DataRow>().Select(r => r["name"]));
            Assert.Equal(new object[] { 7, new DateTime(2024, 1, 2, 10, 30, 0) }, back.Tables["nodes"].Rows.Cast<DataRow>().Single().ItemArray);
        }
    }

    public class XMLFileDataParserTests : TempFolder
    {
        [Fact]
        public void ReadsTheStructureFromThePfsFileOrTheXmlAndWritesBoth()
        {
            File.WriteAllText(PathOf("in.xml"), "<Network><Pipe><Name>a</Name><Length>1.5</Length></Pipe></Network>");

            DataSet ds = new XMLFileDataParser(PathOf("in.xml")).ParseData();
            // Values read from the XML come back as text, so 1.5 arrives as a string.
            Assert.Equal(new object[] { "a", "1.5" }, ds.Tables["Pipe"].Rows.Cast<DataRow>().Single().ItemArray);

            ds.Tables["Pipe"].Columns.Add("Laid", typeof(DateTime));
            ds.Tables["Pipe"].Rows[0]["Laid"] = new DateTime(2024, 1, 2);
            XMLFileDataParser target = new XMLFileDataParser(PathOf("out.xml"));
            target.SaveData(ds);
            DataSet back = target.ParseData();

            // Saving also writes a pfs file beside the XML file. On reading back, the Laid column
            // is a DateTime again while the other values stay text.
            Assert.True(File.Exists(PathOf("out.pfs")));
            Assert.Equal(new object[] { "a", "1.5", new DateTime(2024, 1, 2) }, back.Tables["Pipe"].Rows.Cast<DataRow>().Single().ItemArray);
        }
    }

    public class MissingSourceTests
    {
        [Fact]
        public void AParserFailsWithAMessageNamingTheMissingSource()
        {
            // The exception must be a FileNotFoundException whose message names the source in
            // quotes.
            Exception ex = Assert.Throws<FileNotFoundException>(() => new XMLFileDataParser("/nowhere/x").ParseData());
            Assert.Equal("The source \"/nowhere/x\" does not exist.", ex.Message);
        }
    }
}
