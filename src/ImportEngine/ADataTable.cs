using System;
using System.Data;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// A table of an ADataSet: a DataTable or a model table.
    /// </summary>
    public class ADataTable
    {
        private readonly DataTable _dataTable;
        private readonly IMUTable _modelTable;

        internal ADataTable(DataTable dataTable)
        {
            _dataTable = dataTable;
        }

        internal ADataTable(IMUTable modelTable)
        {
            _modelTable = modelTable;
        }

        /// <summary>
        /// Gets the system type of a column, or null when the table has no such column.
        /// In a model table the coordinates are double and the geometry is a string.
        /// </summary>
        public Type GetColumnType(string field)
        {
            if (_dataTable != null)
                return _dataTable.Columns.Contains(field) ? _dataTable.Columns[field].DataType : null;
            if (field == FunctionHelper.GeometryField)
                return typeof(string);
            if (FunctionHelper.PointFields.Contains(field) || FunctionHelper.LinkFields.Contains(field))
                return typeof(double);
            IColumnDefinition column = _modelTable.Columns[field];
            return column != null ? GetSystemType(column.DbType) : null;
        }

        /// <summary>
        /// The system type that holds values of a DbType.
        /// </summary>
        internal static Type GetSystemType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.Boolean:
                    return typeof(bool);
                case DbType.Int16:
                    return typeof(short);
                case DbType.Int32:
                    return typeof(int);
                case DbType.Int64:
                    return typeof(long);
                case DbType.Single:
                    return typeof(float);
                case DbType.Double:
                    return typeof(double);
                case DbType.Decimal:
                    return typeof(decimal);
                case DbType.Date:
                case DbType.DateTime:
                    return typeof(DateTime);
                default:
                    return typeof(string);
            }
        }
    }
}
