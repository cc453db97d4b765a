/*
 * Converts between an Excel workbook and a DataSet through NPOI. ParseData turns each sheet into a
 * table whose column names come from the sheet's first existing row, converting each cell with
 * _GetValue. SaveData builds a new workbook, writing a header row and then one row per data row
 * with _SetValue, and overwrites the file. Dates are recognised by their cell format when read and
 * all share one date style when written.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// An Excel workbook (.xls or .xlsx), through NPOI: one table per sheet, the first row names the columns.
    /// </summary>
    public class SpreadsheetParser : IEngineDataParser
    {
        private readonly string _path;

        public SpreadsheetParser(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Reads each sheet into a table named after it; the columns are typed object and the values keep the cells'
        /// types (double, string, bool, DateTime; blank cells are DBNull).
        /// </summary>
        public DataSet ParseData()
        {
            if (!DataParserHelper.CheckSource(_path, false))
                return new DataSet();
            DataSet ds = new DataSet();
            using (FileStream stream = File.OpenRead(_path))
            {
                // WorkbookFactory chooses the .xls or .xlsx reader from the stream's content, not
                // from the file's extension.
                IWorkbook workbook = WorkbookFactory.Create(stream);
                for (int s = 0; s < workbook.NumberOfSheets; s++)
                {
                    ISheet sheet = workbook.GetSheetAt(s);
                    DataTable table = ds.Tables.Add(sheet.SheetName);
                    IRow header = sheet.GetRow(sheet.FirstRowNum);
                    // A sheet without rows has no header row, so its table gets no columns and no
                    // rows.
                    for (int c = 0; header != null && c < header.LastCellNum; c++)
                    {
                        // A blank header cell gives an empty name, which the DataTable replaces
                        // with a default name; two headers with the same text throw.
                        table.Columns.Add(_GetValue(header.GetCell(c)).ToString(), typeof(object));
                    }
                    for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
                    {
                        IRow row = sheet.GetRow(r);
                        // Rows that were never created are skipped rather than added as empty
                        // rows; cells past the header's width are ignored.
                        if (row != null)
                            table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => _GetValue(row.GetCell(c.Ordinal))).ToArray());
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Writes one sheet per table with a header row; .xls by the file's extension, else .xlsx.
        /// </summary>
        public void SaveData(DataSet ds)
        {
            // Only an extension of ".xls" in any letter case gives the binary format; any other
            // extension, or none, gives .xlsx.
            IWorkbook workbook = string.Equals(Path.GetExtension(_path), ".xls", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            // Created once and shared by every date cell on every sheet.
            ICellStyle dateStyle = workbook.CreateCellStyle();
            dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
            foreach (DataTable table in ds.Tables)
            {
                ISheet sheet = workbook.CreateSheet(table.TableName);
                IRow header = sheet.CreateRow(0);
                foreach (DataColumn column in table.Columns)
                {
                    header.CreateCell(column.Ordinal).SetCellValue(column.ColumnName);
                }
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    // Data starts at sheet row 1 because row 0 holds the header.
                    IRow row = sheet.CreateRow(r + 1);
                    foreach (DataColumn column in table.Columns)
                    {
                        _SetValue(row.CreateCell(column.Ordinal), table.Rows[r][column], dateStyle);
                    }
                }
            }
            // The file is opened only after every sheet is built, and any existing file is
            // truncated.
            using (FileStream stream = File.Create(_path))
            {
                workbook.Write(stream);
            }
        }

        private static object _GetValue(ICell cell)
        {
            // A formula cell is read through its cached result type, so it yields the last
            // computed value.
            CellType type = cell == null ? CellType.Blank : cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    // Excel stores a date as a number, so a numeric cell with a date format
                    // becomes a DateTime and any other numeric cell a double.
                    return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return DBNull.Value;
            }
        }

        private static void _SetValue(ICell cell, object value, ICellStyle dateStyle)
        {
            TypeCode typeCode = Convert.GetTypeCode(value);
            if (typeCode == TypeCode.DateTime)
            {
                cell.SetCellValue((DateTime)value);
                cell.CellStyle = dateStyle;
            }
            else if (typeCode == TypeCode.Boolean)
                cell.SetCellValue((bool)value);
            else if (typeCode >= TypeCode.SByte && typeCode <= TypeCode.Decimal)
                cell.SetCellValue(Convert.ToDouble(value));
            else if (typeCode != TypeCode.DBNull)
                cell.SetCellValue(value.ToString());
        }
    }
}
