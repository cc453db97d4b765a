/*
 * Shared base for the file-based import sources. Each subclass sets EngineDataParser in its
 * constructor, LoadSource parses the source into a DataSet, and the listing, preview and typing
 * members then answer from that DataSet. Until LoadSource runs, table and field lists are empty,
 * the preview is null and every field types as String. Save hands a data set back to the same
 * parser, and these sources report no units.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public abstract class DataTableSourceProviderBase : ImportUI.Data.IImportUIDataProvider
    {
        protected DataSet _ds;
        public abstract LANNOLOR.Amelia.Tools.ImportUI.Data.DataProviderType ProviderType { get; }

        public void LoadSource()
        {
            if (EngineDataParser != null)
            {
                // Each call reparses and replaces the held DataSet; without a parser, the previous
                // value stays.
                _ds = EngineDataParser.ParseData();
            }
        }
        public object DataSource { get { return _ds; } }
        /// <summary>
        /// Set by the subclass constructors; the setter is internal, so only this assembly can swap
        /// the parser.
        /// </summary>
        public IEngineDataParser EngineDataParser { get; internal set; }
        public List<string> GetAllTableNames()
        {
            List<string> lstTables = new List<string>();
            if (_ds != null)
            {
                foreach (DataTable table in _ds.Tables)
                {
                    lstTables.Add(table.TableName);
                }
            }
            return lstTables;
        }

        public List<string> GetTableFieldNames(string tableName)
        {
            List<string> lstFields = new List<string>();
            if (_ds != null)
            {
                // The DataTableCollection indexer returns null for an unknown name, which yields
                // an empty list.
                DataTable table = _ds.Tables[tableName];
                if (table != null)
                {
                    foreach (DataColumn dataColumn in table.Columns)
                    {
                        lstFields.Add(dataColumn.ColumnName);
                    }
                }
            }
            return lstFields;
        }
        // no need to create a preview dataset, ds is the same as original dataset.
        public DataSet CreatePreviewDatasetSchema(Tools.ImportTool.ImportEngine.Converter converter)
        {
            // Because the same instance is returned, edits to the preview change the loaded data
            // that DataSource exposes.
            return _ds;
        }

        public void FieldCodeDataSet(DataSet ds)
        {
            // Code nothing
        }

        public string GetFieldUnit(string tableName, string field)
        {
            return null;
        }

        /// <summary>
        /// Uses the declared column type of the loaded table; unknown tables or fields default to
        /// String. It is virtual so the spreadsheet provider can type fields from mappings or
        /// sampled values instead.
        /// </summary>
        public virtual System.Data.DbType GetFieldDataType(string tableName, string field)
        {
            if (_ds != null && _ds.Tables.Contains(tableName))
            {
                DataTable table = _ds.Tables[tableName];

                if (table.Columns.Contains(field))
                {
                    DataColumn column = table.Columns[field];

                    return Data.DbAndSystemTypeConvertor.SystemType2DbType(column.DataType);
                }
            }

            return System.Data.DbType.String;
        }

        public void Save(DataSet ds)
        {
            EngineDataParser.SaveData(ds);
        }
    }
}
