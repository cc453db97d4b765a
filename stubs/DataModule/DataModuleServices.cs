/*
 * Stand-in for the shell's model-database interfaces (LANNOLOR.Amelia.DataModule.Interface.Services):
 * the members the module calls, plus the smallest row-level read/write members that the import
 * engine needs to import into or export from the model database.
 */
using System.Collections.Generic;
using System.Data;

namespace LANNOLOR.Amelia.DataModule.Interface.Services
{
    /// <summary>The open model database: its tables, domains and data source.</summary>
    public interface IDataTableContainer
    {
        /// <summary>The tables that can be imported into or exported from.</summary>
        IEnumerable<IMUTable> ActiveModelTables { get; }

        /// <summary>A model table by name, or null.</summary>
        IMUTable this[string tableName] { get; }

        /// <summary>Any table of the database by name (model tables and m_StatusCode), or null.</summary>
        IMUTable GetCSTable(string tableName);

        /// <summary>The codes and texts of a domain column, or null.</summary>
        SortedList<int, string> GetDomain(string tableName, string columnName, string filter);

        /// <summary>The data access of the database.</summary>
        IDataSource DataSource { get; }

        /// <summary>The display name of the database.</summary>
        string DatabaseName { get; }
    }

    /// <summary>The row-level access to the model database.</summary>
    public interface IDataSource
    {
        /// <summary>The number of rows of a table that match the filter (null: all rows).</summary>
        int GetNumberOfRows(string tableName, string filter);

        /// <summary>
        /// A copy of the rows of a table: one column per field, plus "geometry" (WKT) for a geometry table.
        /// </summary>
        DataTable GetRows(string tableName);

        /// <summary>Inserts a row; fields not given stay empty.</summary>
        void InsertRow(string tableName, IDictionary<string, object> values);

        /// <summary>Changes the given fields of the row with the MUID; false when there is none.</summary>
        bool UpdateRow(string tableName, string muid, IDictionary<string, object> values);

        /// <summary>Deletes every row of a table.</summary>
        void ClearTable(string tableName);
    }

    /// <summary>A table of the model database.</summary>
    public interface IMUTable
    {
        string TableName { get; }

        IColumnCollection Columns { get; }
    }

    /// <summary>The column definitions of a table, by position or by field name (null when absent).</summary>
    public interface IColumnCollection
    {
        int Count { get; }

        IColumnDefinition this[int index] { get; }

        IColumnDefinition this[string field] { get; }
    }

    /// <summary>A table with geometry (a "geometry" column of WKT beside its fields).</summary>
    public interface IMUGeomTable : IMUTable
    {
    }

    /// <summary>The definition of a column of a model table.</summary>
    public interface IColumnDefinition
    {
        string Field { get; }

        DbType DbType { get; }

        bool IsDerived { get; }

        bool IsDomain { get; }

        /// <summary>The status-code type of the column; -1 when it has none.</summary>
        int StatusCodeType { get; }

        string UserUnitDescription { get; }
    }

    /// <summary>The m_StatusCode table: status names by type and code.</summary>
    public interface IMStatusCode
    {
        string GetStatusCodeName(int statusCodeType, int code);

        int? GetStatusCodeFromName(int statusCodeType, string name, bool ignoreCase);
    }
}
