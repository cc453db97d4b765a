/*
 * Stand-in for the shell's model-database table definitions (IMUTable, IMUGeomTable, IMStatusCode and
 * IColumnDefinition): read from the schema of a DataTable of the ModelDatabase stand-in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;

namespace LANNOLOR.Amelia.DataModule.Services
{
    /// <summary>A table: its columns less the geometry column.</summary>
    internal class ModelTable : IMUTable
    {
        protected readonly DataTable _table;

        public ModelTable(DataTable table)
        {
            _table = table;
            Columns = new ColumnCollection(table.Columns.Cast<DataColumn>()
                .Where(c => c.ColumnName != ModelDatabase.GeometryColumnName)
                .Select(c => new ColumnDefinition(c)).ToList());
        }

        public string TableName
        {
            get { return _table.TableName; }
        }

        public IColumnCollection Columns { get; private set; }
    }

    internal class ModelGeomTable : ModelTable, IMUGeomTable
    {
        public ModelGeomTable(DataTable table) : base(table)
        {
        }
    }

    /// <summary>m_StatusCode: rows of StatusCodeType, Code and Name.</summary>
    internal class StatusCodeTable : ModelTable, IMStatusCode
    {
        public StatusCodeTable(DataTable table) : base(table)
        {
        }

        public string GetStatusCodeName(int statusCodeType, int code)
        {
            DataRow row = _table.Rows.Cast<DataRow>().FirstOrDefault(
                r => (int)r["StatusCodeType"] == statusCodeType && (int)r["Code"] == code);
            return row == null ? null : (string)row["Name"];
        }

        public int? GetStatusCodeFromName(int statusCodeType, string name, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            DataRow row = _table.Rows.Cast<DataRow>().FirstOrDefault(
                r => (int)r["StatusCodeType"] == statusCodeType && string.Equals((string)r["Name"], name, comparison));
            return row == null ? (int?)null : (int)row["Code"];
        }
    }

    internal class ColumnCollection : IColumnCollection
    {
        private readonly List<ColumnDefinition> _columns;

        public ColumnCollection(List<ColumnDefinition> columns)
        {
            _columns = columns;
        }

        public int Count
        {
            get { return _columns.Count; }
        }

        public IColumnDefinition this[int index]
        {
            get { return _columns[index]; }
        }

        public IColumnDefinition this[string field]
        {
            get { return _columns.FirstOrDefault(c => string.Equals(c.Field, field, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    /// <summary>A column's metadata, from its type, expression and extended properties.</summary>
    internal class ColumnDefinition : IColumnDefinition
    {
        private readonly DataColumn _column;

        public ColumnDefinition(DataColumn column)
        {
            _column = column;
        }

        public string Field
        {
            get { return _column.ColumnName; }
        }

        public DbType DbType
        {
            get
            {
                switch (Type.GetTypeCode(_column.DataType))
                {
                    case TypeCode.Boolean: return DbType.Boolean;
                    case TypeCode.Int16: return DbType.Int16;
                    case TypeCode.Int32: return DbType.Int32;
                    case TypeCode.Int64: return DbType.Int64;
                    case TypeCode.Single: return DbType.Single;
                    case TypeCode.Double: return DbType.Double;
                    case TypeCode.Decimal: return DbType.Decimal;
                    case TypeCode.DateTime: return DbType.DateTime;
                    case TypeCode.String: return DbType.String;
                    default: return DbType.Object;
                }
            }
        }

        public bool IsDerived
        {
            get { return !string.IsNullOrEmpty(_column.Expression); }
        }

        public bool IsDomain
        {
            get { return _column.ExtendedProperties.ContainsKey("Domain"); }
        }

        public int StatusCodeType
        {
            get
            {
                object type = _column.ExtendedProperties["StatusCodeType"];
                return type == null ? -1 : int.Parse(type.ToString(), CultureInfo.InvariantCulture);
            }
        }

        public string UserUnitDescription
        {
            get { return (_column.ExtendedProperties["Unit"] as string) ?? string.Empty; }
        }

        /// <summary>The "code=text;..." list of a domain column, or null.</summary>
        public SortedList<int, string> GetDomain()
        {
            string domain = _column.ExtendedProperties["Domain"] as string;
            if (domain == null)
                return null;
            var list = new SortedList<int, string>();
            foreach (string entry in domain.Split(';'))
            {
                string[] codeText = entry.Split(new[] { '=' }, 2);
                list.Add(int.Parse(codeText[0], CultureInfo.InvariantCulture), codeText[1]);
            }
            return list;
        }
    }
}
