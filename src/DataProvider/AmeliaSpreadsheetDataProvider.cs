/*
 * Offers a spreadsheet as an import source through a SpreadsheetParser, and refines field typing.
 * When a TableFieldsMapping links the source table and field to a target column, the type comes
 * from that column in the target ADataSet. Otherwise it is inferred from the first row's value,
 * with String as the fallback. TableFieldsMapping records one source-to-target table pairing
 * together with its field map.
 */
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using System;
using System.Collections.Generic;
using System.Data;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaSpreadsheetDataProvider : DataTableSourceProviderBase
    {
        /// <summary>
        /// The target data set and the table mappings are both needed for mapping-based typing; if
        /// either is null, that step is skipped.
        /// </summary>
        private ADataSet _targetDatasource;
        List<TableFieldsMapping> _tableMappings;
        public AmeliaSpreadsheetDataProvider(string excelFilePath, ADataSet targetDataSource, List<TableFieldsMapping> mappings)
        {
            EngineDataParser = new SpreadsheetParser(excelFilePath);
            _targetDatasource = targetDataSource;
            _tableMappings = mappings;
        }
        public override LANNOLOR.Amelia.Tools.ImportUI.Data.DataProviderType ProviderType
        {
            get { return Amelia.Tools.ImportUI.Data.DataProviderType.ExcelFile; }
        }
        /// <summary>
        /// Example: if field A of source table S maps to B in target table T, the result is T's
        /// column type for B; if A is unmapped and the first row holds 3.5, the result is the
        /// DbType that SystemType2DbType gives for double.
        /// </summary>
        public override DbType GetFieldDataType(string tableName, string field)
        {
            if (_tableMappings != null && _targetDatasource != null)
            {
                TableFieldsMapping tableFieldsSetting = _tableMappings.Find(x => x.SourceTableName == tableName);
                if(tableFieldsSetting != null && tableFieldsSetting.FieldsMapping.ContainsKey(field))
                {
                    string targetField = tableFieldsSetting.FieldsMapping[field];
                    ADataTable targetTable = _targetDatasource.GetDataTable(tableFieldsSetting.TargetTableName);

                    // An empty target field or a missing target table falls through to the
                    // sampled-value rule below.
                    if(targetTable != null && !string.IsNullOrEmpty(targetField))
                        return Data.DbAndSystemTypeConvertor.SystemType2DbType(targetTable.GetColumnType(targetField));
                }
            }
            if (_ds != null && _ds.Tables.Contains(tableName))
            {
                DataTable table = _ds.Tables[tableName];

                if (table.Columns.Contains(field))
                {
                    DataColumn column = table.Columns[field];
                    // Only the first row is sampled; an empty table or a DBNull first cell falls
                    // back to String.
                    if (table.Rows.Count > 0)
                    {
                        object value = table.Rows[0][column];
                        if (value != DBNull.Value)
                            return Data.DbAndSystemTypeConvertor.SystemType2DbType(value.GetType());
                    }
                }
            }

            return System.Data.DbType.String;
        }
    }

    /// <summary>
    /// Links one source table to a target table; FieldsMapping starts empty and maps source field
    /// names to target field names.
    /// </summary>
    public class TableFieldsMapping
    {
        public TableFieldsMapping(string srcTable, string tgtTable)
        {
            SourceTableName = srcTable;
            TargetTableName = tgtTable;
            FieldsMapping = new Dictionary<string, string>();
        }
        public string SourceTableName { get; set; }
        public string TargetTableName { get; set; }
        public Dictionary<string, string> FieldsMapping { get; set; }
    }
}
