using System;
using System.Data;

namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// Converts between DbType and the system types that the import data sets hold.
    /// </summary>
    public static class DbAndSystemTypeConvertor
    {
        /// <summary>
        /// Gets the DbType of a system type; a null or unknown type is a string.
        /// </summary>
        public static DbType SystemType2DbType(Type type)
        {
            if (type == typeof(short)) return DbType.Int16;
            if (type == typeof(int)) return DbType.Int32;
            if (type == typeof(long)) return DbType.Int64;
            if (type == typeof(float)) return DbType.Single;
            if (type == typeof(double)) return DbType.Double;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(bool)) return DbType.Boolean;
            return DbType.String;
        }

        /// <summary>
        /// Gets the system type a value of the DbType is copied into: int, double, DateTime or string.
        /// </summary>
        public static Type DbType2SystemType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.Int16:
                case DbType.Int32:
                case DbType.Int64:
                    return typeof(int);
                case DbType.Single:
                case DbType.Double:
                case DbType.Decimal:
                    return typeof(double);
                case DbType.Date:
                case DbType.DateTime:
                    return typeof(DateTime);
                default:
                    return typeof(string);
            }
        }
    }
}
