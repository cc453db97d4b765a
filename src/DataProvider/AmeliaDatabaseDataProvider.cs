/*
 * Serves the live model database as an import target, answering table, field, unit and type
 * questions from the active IDataTableContainer rather than from a loaded DataSet.
 * CreatePreviewDatasetSchema builds an empty preview DataSet whose columns follow the converter's
 * mapping groups, and it marks which columns hold domain or status codes. FieldCodeDataSet later
 * walks the filled rows and rewrites the marked cells as display names. Geometry tables expose
 * synthetic coordinate fields (X/Y, FromX/FromY/ToX/ToY, geometry) that exist in no column
 * definition; these get the geometry unit label and a Double or String type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Tools.ImportUI.UserControls;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;
using LANNOLOR.Generic.MikeZero;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaDatabaseDataProvider: Amelia.Tools.ImportUI.Data.IImportUIDataProvider
    {
        /// <summary>
        /// EUM item whose user unit supplies the single unit label shown for every coordinate and
        /// geometry field.
        /// </summary>
        private const int GeometryEumItem = 100183;
        /// <summary>
        /// Marks a column definition that has no status code type; in _FieldCodeRowData a parsed
        /// value equal to it is not used as a status number.
        /// </summary>
        private const int InvalidCode = -1;
        private const string StatusCodeTableName = "m_StatusCode";

        private readonly IDataTableContainer _dataTableContainer;
        /// <summary>
        /// Bracketed unit abbreviation for coordinate fields, filled once by the constructor; if
        /// the abbreviation comes back empty it is left as returned, without brackets.
        /// </summary>
        private readonly string _geometryUnitDesc = string.Empty;
        public AmeliaDatabaseDataProvider(IDataTableContainer tableContainer)
        {
            _dataTableContainer = tableContainer;

            ProviderType = LANNOLOR.Amelia.Tools.ImportUI.Data.DataProviderType.AmeliaDB;

            int geometryUserUnit = -1;
            // Both EUM calls report through out parameters, so the initial -1 and the field's
            // empty-string initializer are replaced by what the wrapper returns.
            EUMWrapper.eumGetItemUserUnit(GeometryEumItem, out geometryUserUnit);
            EUMWrapper.eumGetUnitAbbreviation(geometryUserUnit, out _geometryUnitDesc);
            if (!string.IsNullOrEmpty(_geometryUnitDesc))
            {
                // For example, an abbreviation of m becomes [m].
                _geometryUnitDesc = string.Format("[{0}]", _geometryUnitDesc);
            }
        }

        public Amelia.Tools.ImportUI.Data.DataProviderType ProviderType { get; private set; }
        /// <summary>
        /// Unlike the file-based providers, the data source here is the table container itself, not
        /// a DataSet.
        /// </summary>
        public object DataSource { get { return _dataTableContainer; } }
        public List<string> GetAllTableNames()
        {
            List<string> lstTables = new List<string>();
            // Only tables of the active model are listed.
            foreach (IMUTable table in _dataTableContainer.ActiveModelTables)
            {
                lstTables.Add(table.TableName);
            }
            return lstTables;
        }

        public List<string> GetTableFieldNames(string tableName)
        {
            // Returns the non-derived columns in definition order, followed for geometry tables by
            // synthetic coordinate names; a table unknown to the container gives an empty list.
            // For a point table with columns A and B the result is A, B, X, Y, geometry.
            List<string> lstFields = new List<string>();
            IMUTable table = _dataTableContainer[tableName];
            if (table != null)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    IColumnDefinition columnDefinition = table.Columns[i];
                    if (!(columnDefinition.IsDerived))
                        lstFields.Add(columnDefinition.Field);
                }
                if (table is IMUGeomTable)
                {
                    // for point table
                    if (FunctionHelper.IsPointGeoTable(table.TableName))
                    {
                        lstFields.Add("X");
                        lstFields.Add("Y");
                    }
                    // for link table
                    else if (FunctionHelper.IsLinkGeoTable(table.TableName))
                    {
                        lstFields.Add("FromX");
                        lstFields.Add("FromY");
                        lstFields.Add("ToX");
                        lstFields.Add("ToY");
                    }
                    // add geo columns
                    lstFields.Add("geometry");
                }
            }
            return lstFields;
        }

        public DataSet CreatePreviewDatasetSchema(Converter converter)
        {
            // Only the schema is built here; no rows are added, and groups whose target table is
            // unknown to the container are skipped.
            DataSet ds = new DataSet();
            foreach (MappingGroup mappingGroup in converter.MappingGroups)
            {
                string tableName = mappingGroup.TargetTableName;
                IMUTable tableDefinition = _dataTableContainer[tableName];

                if (tableDefinition == null)
                    continue;

                DataTable dataTable = null;
                // Several mapping groups may target one table, so an existing DataTable is reused
                // and the columns of all those groups build up in it.
                if (ds.Tables.Contains(tableDefinition.TableName))
                {
                    dataTable = ds.Tables[tableDefinition.TableName];
                }
                else
                {
                    dataTable = new DataTable(tableDefinition.TableName);
                    ds.Tables.Add(dataTable);
                }

                // The primary mapping's column is added first, with SupportFieldDescription off,
                // so its values are never rewritten by _FieldCodeRowData, even if the same column
                // also appears among the ordinary mappings.
                if (mappingGroup.PrimaryMapping != null)
                {
                    IColumnDefinition field = _FindTableColumn(tableDefinition, mappingGroup.PrimaryMapping.TargetColumn);
                    if (field != null && !dataTable.Columns.Contains(field.Field))
                    {
                        var newDataColumn = new DataColumnExtension(field.Field)
                        {
                            SupportFieldDescription = false
                        };
                        dataTable.Columns.Add(newDataColumn);
                    }
                }

                //maybe the same column has been already added, because of the extra mappings (follow on lines)
                // Now update the dataset with the column header mappings.
                foreach (Mapping mapping in mappingGroup.Mappings)
                {
                    IColumnDefinition field = _FindTableColumn(tableDefinition, mapping.TargetColumn);
                    // The Contains check keeps a target column named by more than one mapping from
                    // being added twice, which DataTable would reject.
                    if (field != null && !dataTable.Columns.Contains(field.Field))
                    {
                        // Only domain columns and columns with a status code type are flagged for
                        // translation into display names.
                        var newDataColumn = new DataColumnExtension(field.Field)
                        {
                            SupportFieldDescription =
                                field.IsDomain || (field.StatusCodeType != InvalidCode)
                        };
                        dataTable.Columns.Add(newDataColumn);
                    }
                }

                // Coordinate columns are plain DataColumns, not DataColumnExtension, so field
                // coding never touches them. They appear only when the geometry mapping targets
                // them by coordinate or by expression.
                if (tableDefinition is IMUGeomTable && mappingGroup.GeometryMapping != null)
                {
                    //check point table
                    if (FunctionHelper.IsPointGeoTable(tableDefinition.TableName))
                    {
                        // A mapping to X brings in both X and Y; likewise FromX brings FromY and
                        // ToX brings ToY, so each pair is keyed on its X name.
                        if (mappingGroup.GeometryMapping.SrcTargetCoordinateMappings.Values.Contains("X") 
                            || mappingGroup.GeometryMapping.SrcExpressionTargetMappings.Values.Contains("X"))
                        {
                            if (!dataTable.Columns.Contains("X"))
                            {
                                dataTable.Columns.Add(new DataColumn("X"));
                            }
                            if (!dataTable.Columns.Contains("Y"))
                            {
                                dataTable.Columns.Add(new DataColumn("Y"));
                            }
                        }

                    }
                    //check link table
                    if (FunctionHelper.IsLinkGeoTable(tableDefinition.TableName))
                    {

                        if (mappingGroup.GeometryMapping.SrcTargetCoordinateMappings.Values.Contains("FromX")
                            || mappingGroup.GeometryMapping.SrcExpressionTargetMappings.Values.Contains("FromX"))
                        {
                            if (!dataTable.Columns.Contains("FromX"))
                            {
                                dataTable.Columns.Add(new DataColumn("FromX"));
                            }

                            if (!dataTable.Columns.Contains("FromY"))
                            {
                                dataTable.Columns.Add(new DataColumn("FromY"));
                            }
                        }

                        if (mappingGroup.GeometryMapping.SrcTargetCoordinateMappings.Values.Contains("ToX")
                            || mappingGroup.GeometryMapping.SrcExpressionTargetMappings.Values.Contains("ToX"))
                        {
                            if (!dataTable.Columns.Contains("ToX"))
                            {
                                dataTable.Columns.Add(new DataColumn("ToX"));
                            }

                            if (!dataTable.Columns.Contains("ToY"))
                            {
                                dataTable.Columns.Add(new DataColumn("ToY"));
                            }
                        }
                    }
                    if (mappingGroup.GeometryMapping.SrcTargetCoordinateMappings.Values.Contains("geometry")
                        || mappingGroup.GeometryMapping.SrcExpressionTargetMappings.Values.Contains("geometry"))
                    {
                        if (!dataTable.Columns.Contains("geometry"))
                        {
                            dataTable.Columns.Add(new DataColumn("geometry"));
                        }
                    }
                }
            }

            return ds;
        }

        public void FieldCodeDataSet(DataSet ds)
        {
            // Rewrites cells in place, row by row; each table's name must match a container table
            // for the definition lookups in _FieldCodeRowData.
            foreach (DataTable table in ds.Tables)
            {
                foreach (DataRow row in table.Rows)
                    _FieldCodeRowData(table.TableName, row);
            }
        }
    
        public string GetFieldUnit(string tableName, string field)
        {
            // Returns null when there is no container or the field is not found in the table;
            // every synthetic coordinate or geometry name gets the shared geometry unit label.
            string unit = null;
            if (_dataTableContainer != null)
            {
                // These synthetic names are compared exactly, while table fields are matched
                // ignoring case, so a lowercase x falls through to the column search.
                if (field == "X" || field == "Y" || field == "FromX" || field == "FromY" || field == "ToX" || field == "ToY" || field == "geometry")
                {
                    unit = _geometryUnitDesc;
                }
                else
                {
                    IMUTable table = _dataTableContainer.GetCSTable(tableName);
                    if (table != null)
                    {
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            IColumnDefinition columnDefinition = table.Columns[i];
                            if (string.Equals(columnDefinition.Field, field, StringComparison.OrdinalIgnoreCase))
                            {
                                unit = columnDefinition.UserUnitDescription;
                                break;
                            }
                        }
                    }
                }
            }
            return unit;
        }

        public System.Data.DbType GetFieldDataType(string tableName, string field)
        {
            // Fields that are not found, and all fields when there is no container, default to
            // String.
            System.Data.DbType type = System.Data.DbType.String;

            if (_dataTableContainer != null)
            {
                // Coordinates are numeric, while the geometry field is carried as text.
                if (field == "X" || field == "Y" || field == "FromX" || field == "FromY" || field == "ToX" || field == "ToY")
                {
                    type = System.Data.DbType.Double;
                }
                else if (field == "geometry")
                {
                    type = System.Data.DbType.String;
                }
                else
                {
                    IMUTable table = _dataTableContainer.GetCSTable(tableName);

                    if (table != null)
                    {
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            IColumnDefinition columnDefinition = table.Columns[i];
                            if (string.Equals(columnDefinition.Field, field, StringComparison.OrdinalIgnoreCase))
                            {
                                type = columnDefinition.DbType;
                                break;
                            }
                        }
                    }
                }
            }

            return type;
        }

        private IColumnDefinition _FindTableColumn(IMUTable table, string columnField)
        {
            // Returns the first column whose Field equals the name exactly, case included, or
            // null; a mapping whose target differs only in case therefore adds no preview column.
            IColumnDefinition field = null;
            for (int i = 0; i < table.Columns.Count; i++)
            {
                IColumnDefinition columnDefinition = table.Columns[i];
                if (columnDefinition.Field == columnField)
                {
                    field = columnDefinition;
                    break;
                }
            }
            return field;
        }

        private void _FieldCodeRowData(string tableName, DataRow dataRow)
        {
            if (dataRow == null)
                return;

            foreach (DataColumn dataColumn in dataRow.Table.Columns)
            {
                //while import from dataparser. only data columns with CodeColumn=true do the fieldcode.
                DataColumnExtension dataColumnExt = dataColumn as DataColumnExtension;
                // The flag comes from CreatePreviewDatasetSchema: it is off for primary-mapping
                // columns and on for domain and status code columns.
                if (dataColumnExt == null || !dataColumnExt.SupportFieldDescription)
                    continue;

                object fieldValue = dataRow[dataColumn];
                if (_dataTableContainer != null)
                {
                    // A DBNull cell converts to an empty string here, so it is cleared just like a
                    // null or empty value.
                    string valueText = fieldValue != null ? fieldValue.ToString() : string.Empty;
                    int domainCode = -1;
                    bool findByValue = false;
                    if (!string.IsNullOrEmpty(valueText))   //parser these string
                    {
                        IMUTable tableDefinition = _dataTableContainer.GetCSTable(tableName);
                        // Looks the column up by the DataColumn's name, so preview column names
                        // must equal the definition's field names.
                        var columnDefinition = tableDefinition.Columns[dataColumn.ColumnName];
                        //基于domain类型的列定义
                        if (columnDefinition.IsDomain)
                        {
                            SortedList<int, string> codeStrDefinition = _dataTableContainer.GetDomain(tableName, dataColumn.ColumnName, null);
                            // First tries the text as a display name, ignoring case, and writes
                            // back the domain's own spelling. With a domain of 1 Open and 2
                            // Closed: closed becomes Closed, 2 becomes Closed, 7 is cleared as an
                            // unknown code, and abc, which is neither a name nor a number, is left
                            // as it is.
                            foreach (var @enum in codeStrDefinition)
                            {
                                if (@enum.Value.Equals(valueText, StringComparison.OrdinalIgnoreCase))
                                {
                                    domainCode = @enum.Key;
                                    findByValue = true;
                                    break;
                                }
                            }
                            if (findByValue)
                            {
                                dataRow[dataColumn] = codeStrDefinition[domainCode];
                            }
                            else
                            {
                                bool parseSuccess = int.TryParse(valueText, out domainCode);

                                if (parseSuccess)
                                {
                                    if (codeStrDefinition.ContainsKey(domainCode))
                                    {
                                        dataRow[dataColumn] = codeStrDefinition[domainCode];
                                    }
                                    else
                                    {
                                        dataRow[dataColumn] = null;
                                    }
                                }
                            }
                        }
                            //基于statuscode类型的列定义 
                        else if (columnDefinition.StatusCodeType != InvalidCode)
                        {
                            // A number other than -1 is treated as a status code and replaced by
                            // its name. For text, or for -1, the code is looked up from the name
                            // instead; the cell is cleared when no code matches and otherwise
                            // rewritten with the name stored for the found code.
                            int numvalue = InvalidCode;
                            if (int.TryParse(valueText, out numvalue) && numvalue != InvalidCode)
                            {
                                dataRow[dataColumn] = ((IMStatusCode)_dataTableContainer.GetCSTable(
                                    StatusCodeTableName)).GetStatusCodeName(
                                        columnDefinition.StatusCodeType, numvalue);
                            }
                            else
                            {
                                int? statuscode = ((IMStatusCode)_dataTableContainer.GetCSTable(StatusCodeTableName))
                                    .GetStatusCodeFromName(columnDefinition.StatusCodeType, valueText, false);

                                //csv格式状态列存储的是字符报，不能用==-1判断，必须用HasValue==false判断
                                if (!(statuscode.HasValue))
                                {
                                    dataRow[dataColumn] = null;
                                }
                                else
                                {
                                    dataRow[dataColumn] = ((IMStatusCode)_dataTableContainer.GetCSTable(
                                        StatusCodeTableName)).GetStatusCodeName(
                                            columnDefinition.StatusCodeType, statuscode.Value);
                                }
                            }
                        }
                    }
                    else
                    {
                        dataRow[dataColumn] = null;
                    }
                }
            }
        }

        public void Save(DataSet ds)
        {
        }
    }
}
