/*
 * Stand-in for the shell's model database (the IDataTableContainer service and its data source): a DataSet
 * read from an XML file with its schema (stubs/Data/ModelDatabase.xml) and written back to it by Save().
 * Column metadata lives in the schema: the column type gives the DbType, an expression column is derived,
 * and the extended properties "Unit" (unit text), "Domain" ("code=text;...") and "StatusCodeType" give the rest.
 * A table with a "geometry" column (WKT) is a geometry table; m_StatusCode holds the status names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;

namespace LANNOLOR.Amelia.DataModule.Services
{
    /// <summary>The model database: the tables of a DataSet file.</summary>
    public class ModelDatabase : IDataTableContainer
    {
        internal const string StatusCodeTableName = "m_StatusCode";
        internal const string GeometryColumnName = "geometry";

        private readonly string _path;
        private readonly DataSet _dataSet = new DataSet();
        private readonly Dictionary<string, ModelTable> _tables =
            new Dictionary<string, ModelTable>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Reads the database from an XML file written with its schema.</summary>
        public ModelDatabase(string path)
        {
            _path = path;
            _dataSet.ReadXml(path, XmlReadMode.ReadSchema);
            foreach (DataTable table in _dataSet.Tables)
            {
                ModelTable modelTable;
                if (table.TableName == StatusCodeTableName)
                    modelTable = new StatusCodeTable(table);
                else if (table.Columns.Contains(GeometryColumnName))
                    modelTable = new ModelGeomTable(table);
                else
                    modelTable = new ModelTable(table);
                _tables.Add(table.TableName, modelTable);
            }
            DataSource = new ModelDataSource(_dataSet);
        }

        public IEnumerable<IMUTable> ActiveModelTables
        {
            get { return _tables.Values.Where(t => t.TableName != StatusCodeTableName).Cast<IMUTable>().ToList(); }
        }

        public IMUTable this[string tableName]
        {
            get { return tableName == StatusCodeTableName ? null : GetCSTable(tableName); }
        }

        public IDataSource DataSource { get; private set; }

        /// <summary>The file name without extension.</summary>
        public string DatabaseName
        {
            get { return Path.GetFileNameWithoutExtension(_path); }
        }

        public IMUTable GetCSTable(string tableName)
        {
            ModelTable table;
            return tableName != null && _tables.TryGetValue(tableName, out table) ? table : null;
        }

        /// <summary>The codes and texts of a domain column; the filter is not used.</summary>
        public SortedList<int, string> GetDomain(string tableName, string columnName, string filter)
        {
            var table = GetCSTable(tableName);
            var column = table == null ? null : table.Columns[columnName] as ColumnDefinition;
            return column == null ? null : column.GetDomain();
        }

        /// <summary>Writes the data back to the file it was read from.</summary>
        public void Save()
        {
            _dataSet.WriteXml(_path, XmlWriteMode.WriteSchema);
        }
    }

    /// <summary>The row-level access to the tables of the DataSet.</summary>
    internal class ModelDataSource : IDataSourceSpatiaLite
    {
        private readonly DataSet _dataSet;

        public ModelDataSource(DataSet dataSet)
        {
            _dataSet = dataSet;
        }

        public int GetNumberOfRows(string tableName, string filter)
        {
            DataTable table = _GetTable(tableName);
            return string.IsNullOrEmpty(filter) ? table.Rows.Count : table.Select(filter).Length;
        }

        public DataTable GetRows(string tableName)
        {
            return _GetTable(tableName).Copy();
        }

        public void InsertRow(string tableName, IDictionary<string, object> values)
        {
            DataTable table = _GetTable(tableName);
            DataRow row = table.NewRow();
            _SetValues(row, values);
            table.Rows.Add(row);
        }

        public bool UpdateRow(string tableName, string muid, IDictionary<string, object> values)
        {
            DataRow row = _GetTable(tableName).Rows.Find(muid);
            if (row == null)
                return false;
            _SetValues(row, values);
            return true;
        }

        public void ClearTable(string tableName)
        {
            _GetTable(tableName).Rows.Clear();
        }

        private DataTable _GetTable(string tableName)
        {
            DataTable table = tableName == null ? null : _dataSet.Tables[tableName];
            if (table == null)
                throw new ArgumentException(string.Format("The model database has no table '{0}'.", tableName));
            return table;
        }

        // Field names are found case-insensitively (DataColumnCollection does so when no exact match exists).
        private static void _SetValues(DataRow row, IDictionary<string, object> values)
        {
            foreach (KeyValuePair<string, object> value in values)
            {
                DataColumn column = row.Table.Columns[value.Key];
                if (column == null)
                    throw new ArgumentException(string.Format("Table '{0}' has no field '{1}'.", row.Table.TableName, value.Key));
                row[column] = value.Value ?? DBNull.Value;
            }
        }
    }
}
