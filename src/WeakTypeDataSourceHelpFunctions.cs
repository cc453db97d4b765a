/*
 * Copies a DataSet into a strongly typed one: each column gets the system type implied by the
 * provider's GetFieldDataType, and every cell is converted to that type. _GetValue converts each
 * cell; it keeps values already of the right type and parses text otherwise. It produces DBNull
 * when parsing fails or when the type is not DateTime, string, int or double.
 */
using System;
using System.Data;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public static class WeakTypeDataSourceHelpFunctions
    {
        private static object _GetValue(object value, Type type)
        {
            // Parsing uses the current culture, since no format provider is given; a DBNull source
            // becomes an empty string, fails to parse and gives DBNull.
            if (type == typeof(DateTime))
            {
                if (value is DateTime)
                    return value;
                DateTime resultValue;
                if (DateTime.TryParse(value.ToString(), out resultValue))
                    return resultValue;
                
                return DBNull.Value;
            }

            if (type == typeof(string))
            {
                // DBNull is kept for string columns rather than becoming an empty string.
                if (value is string || value == DBNull.Value)
                    return value;

                return value.ToString();
            }

            if (type == typeof(int))
            {
                if (value is int)
                    return value;
                int resultValue;
                // For example, 12 becomes 12, while 1.5 fails the int parse and becomes DBNull.
                if (int.TryParse(value.ToString(), out resultValue))
                    return resultValue;
                
                return DBNull.Value;
            }

            if (type == typeof(double))
            {
                if (value is double)
                    return value;
                double resultValue;
                if (double.TryParse(value.ToString(), out resultValue))
                    return resultValue;
                
                return DBNull.Value;
            }

            // Columns of any other type end up entirely DBNull.
            return DBNull.Value;
        }

        public static DataSet CreateCopiedDataSet(DataSet oldDataSet, Amelia.Tools.ImportUI.Data.IImportUIDataProvider uiDataProvider)
        {
            DataSet copiedDataSet = new DataSet();
            foreach (DataTable originalTable in oldDataSet.Tables)
            {
                DataTable copiedTable = new DataTable(originalTable.TableName);
                foreach (DataColumn column in originalTable.Columns)
                {
                    // The provider gives each column's DbType, and DbType2SystemType turns it back
                    // into the copied column's system type.
                    System.Type type = Tools.ImportUI.Data.DbAndSystemTypeConvertor.DbType2SystemType(uiDataProvider.GetFieldDataType(originalTable.TableName, column.ColumnName));
                    copiedTable.Columns.Add(column.ColumnName, type);
                }

                //copy data
                foreach (DataRow originalTableRow in originalTable.Rows)
                {
                    DataRow newRow = copiedTable.NewRow();
                    // Values are paired by column position, which lines up because the copied
                    // columns were added in the original order.
                    for (int i=0;i<originalTable.Columns.Count;i++)
                    {
                        DataColumn oldColumn = originalTable.Columns[i];
                        DataColumn copiedColumn = copiedTable.Columns[i];
                        object oldColumnValue = originalTableRow[oldColumn];
                        newRow[copiedColumn] = _GetValue(oldColumnValue, copiedColumn.DataType);
                    }
                    copiedTable.Rows.Add(newRow);
                }

                copiedDataSet.Tables.Add(copiedTable);
            }

            return copiedDataSet;
        }
    }
}
