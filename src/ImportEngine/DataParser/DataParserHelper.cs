using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// What the parsers share: the source check, and GDAL's ogr2ogr, which converts between a spatial format and
    /// CSV files with the geometry as WKT.
    /// </summary>
    internal static class DataParserHelper
    {
        /// <summary>
        /// False when no source is chosen yet (an empty path: a new job's source), which reads as no data;
        /// throws a readable error when the path is null or the file (or folder) does not exist.
        /// </summary>
        public static bool CheckSource(string path, bool isFolder)
        {
            if (path == string.Empty)
                return false;
            if (path == null || !(isFolder ? Directory.Exists(path) : File.Exists(path)))
                throw new FileNotFoundException(string.Format("The source \"{0}\" does not exist.", path), path);
            return true;
        }

        /// <summary>
        /// Reads every layer of a spatial source into a table named after the layer, the geometry as WKT.
        /// </summary>
        public static DataSet ReadLayers(string source, params string[] options)
        {
            string folder = _CreateTempFolder();
            try
            {
                string layersFolder = Path.Combine(folder, "layers");
                _Run(new[] { "-f", "CSV", layersFolder, source, "-lco", "GEOMETRY=AS_WKT", "-lco", "GEOMETRY_NAME=" + FunctionHelper.GeometryField, "-lco", "CREATE_CSVT=YES" }.Concat(options));
                DataSet ds = new DataSet();
                foreach (string csvFile in Directory.GetFiles(layersFolder, "*.csv").OrderBy(f => f, StringComparer.Ordinal))
                {
                    ds.Tables.Add(_ReadCsv(csvFile));
                }
                return ds;
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Writes a table as a layer of a spatial destination; the geometry comes from the geometry column (WKT),
        /// else from X/Y (points), else from FromX/FromY/ToX/ToY (lines).
        /// </summary>
        public static void WriteLayer(DataTable table, string destination, string layerName, params string[] options)
        {
            string folder = _CreateTempFolder();
            try
            {
                string csvFile = Path.Combine(folder, "layer.csv");
                string geometryType = _WriteCsv(table, csvFile);
                _Run(options.Concat(new[] { destination, csvFile, "-nln", layerName, "-nlt", geometryType, "-oo", "GEOM_POSSIBLE_NAMES=" + FunctionHelper.GeometryField, "-oo", "KEEP_GEOM_COLUMNS=NO" }));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Creates an empty folder under the temporary folder and returns its path.
        /// </summary>
        private static string _CreateTempFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// Runs ogr2ogr with the arguments; throws its error output when it fails.
        /// </summary>
        private static void _Run(IEnumerable<string> args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("ogr2ogr", string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                CreateNoWindow = true
            };
            using (Process process = Process.Start(startInfo))
            {
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("ogr2ogr failed: " + error.Trim());
            }
        }

        /// <summary>
        /// Reads a CSV file written by ogr2ogr into a table named after the file, the column types from its .csvt.
        /// </summary>
        private static DataTable _ReadCsv(string csvFile)
        {
            List<string[]> records = _ParseCsv(File.ReadAllText(csvFile));
            string[] types = File.ReadAllText(Path.ChangeExtension(csvFile, "csvt")).Trim().Split(',');
            DataTable table = new DataTable(Path.GetFileNameWithoutExtension(csvFile));
            for (int i = 0; i < types.Length; i++)
            {
                table.Columns.Add(records[0][i], _GetType(types[i]));
            }
            foreach (string[] record in records.Skip(1))
            {
                table.Rows.Add(table.Columns.Cast<DataColumn>().Select(c => _GetValue(record[c.Ordinal], c.DataType)).ToArray());
            }
            return table;
        }

        /// <summary>
        /// Splits CSV text into records of fields (quoted fields may hold commas, line breaks and doubled quotes).
        /// </summary>
        private static List<string[]> _ParseCsv(string text)
        {
            List<string[]> records = new List<string[]>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted && c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    field.Append(text[++i]);
                else if (c == '"')
                    quoted = !quoted;
                else if (quoted || (c != ',' && c != '\n' && c != '\r'))
                    field.Append(c);
                else if (c != '\r')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    if (c == '\n')
                    {
                        records.Add(fields.ToArray());
                        fields.Clear();
                    }
                }
            }
            return records;
        }

        /// <summary>
        /// The column type for a .csvt type (Integer, Integer64, Real, Date, DateTime; else string).
        /// </summary>
        private static Type _GetType(string csvType)
        {
            switch (csvType.Split('(')[0])
            {
                case "Integer":
                    return typeof(int);
                case "Integer64":
                    return typeof(long);
                case "Real":
                    return typeof(double);
                case "Date":
                case "DateTime":
                    return typeof(DateTime);
                default:
                    return typeof(string);
            }
        }

        /// <summary>
        /// The value of a CSV field as the column type; an empty field reads as DBNull.
        /// </summary>
        private static object _GetValue(string text, Type type)
        {
            if (text.Length == 0)
                return DBNull.Value;
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes the table and its .csvt (column types), the geometry last (so that the CSV driver always finds a
        /// separator); returns the geometry type ogr2ogr is to write, taken from the first geometry.
        /// </summary>
        private static string _WriteCsv(DataTable table, string csvFile)
        {
            DataColumn[] geometryColumns;
            string format = _GetGeometryFormat(table, out geometryColumns);
            List<DataColumn> columns = table.Columns.Cast<DataColumn>().Except(geometryColumns).ToList();
            StringBuilder text = new StringBuilder(string.Join(",", columns.Select(c => c.ColumnName).Concat(new[] { FunctionHelper.GeometryField }).Select(_Quote))).Append('\n');
            string firstGeometry = null;
            foreach (DataRow row in table.Rows)
            {
                string geometry = geometryColumns.Length == 0 || geometryColumns.Any(row.IsNull) ? "" : string.Format(CultureInfo.InvariantCulture, format, geometryColumns.Select(c => row[c]).ToArray());
                firstGeometry = firstGeometry ?? (geometry.Length > 0 ? geometry : null);
                text.Append(string.Join(",", columns.Select(c => _Format(row[c])).Concat(new[] { geometry }).Select(_Quote))).Append('\n');
            }
            File.WriteAllText(csvFile, text.ToString());
            File.WriteAllText(Path.ChangeExtension(csvFile, "csvt"), string.Join(",", columns.Select(c => _GetCsvType(c.DataType)).Concat(new[] { "WKT" })));
            return firstGeometry == null ? "NONE" : firstGeometry.Split(' ', '(')[0];
        }

        /// <summary>
        /// The format that makes WKT of a row, and the columns it takes: the geometry column, else X/Y (a point),
        /// else FromX/FromY/ToX/ToY (a line); null and no columns when the table has none of them.
        /// </summary>
        private static string _GetGeometryFormat(DataTable table, out DataColumn[] geometryColumns)
        {
            foreach (string[] names in new[] { new[] { FunctionHelper.GeometryField }, FunctionHelper.PointFields, FunctionHelper.LinkFields })
            {
                if (names.All(table.Columns.Contains))
                {
                    geometryColumns = names.Select(n => table.Columns[n]).ToArray();
                    return names.Length == 1 ? "{0}" : names.Length == 2 ? "POINT ({0} {1})" : "LINESTRING ({0} {1}, {2} {3})";
                }
            }
            geometryColumns = new DataColumn[0];
            return null;
        }

        /// <summary>
        /// The .csvt type for a column type.
        /// </summary>
        private static string _GetCsvType(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                    return "Integer";
                case TypeCode.Int64:
                    return "Integer64";
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return "Real";
                case TypeCode.DateTime:
                    return "DateTime";
                default:
                    return "String";
            }
        }

        /// <summary>
        /// The CSV text of a value: dates as yyyy/MM/dd HH:mm:ss, the rest in the invariant culture.
        /// </summary>
        private static string _Format(object value)
        {
            return value is DateTime ? ((DateTime)value).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Quotes a CSV field (doubling its quotes); an empty field is left bare, so that it reads as null.
        /// </summary>
        private static string _Quote(string text)
        {
            return text.Length == 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
