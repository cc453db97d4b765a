/*
 * Maps an import source kind to a file-dialog filter string and to an import data provider, and
 * checks column and table names against an identifier pattern. GetImportDataProvider reads the map
 * projection from the work item's setup service, if one is registered, and passes it only to the
 * shape-file provider. Every file-based provider reads its source at once unless loadSource is
 * false, while the database provider never does. The two name checks are independent helpers that
 * build a fresh regex on each call.
 */
using System;

using Microsoft.Practices.CompositeUI;

using LANNOLOR.Amelia.DataModule.Interface.Services;
using LANNOLOR.Amelia.Navigator.Interface.Services;
using LANNOLOR.Amelia.Tools.ImportUI.Data;
using LANNOLOR.Amelia.Tools.ImportUI.DataProvider;
using LANNOLOR.Amelia.Tools.ImportUI.Properties;

namespace LANNOLOR.Amelia.Tools.ImportUI
{
    /// <summary>
    /// Function Extentions
    /// </summary>
    public static class FunctionExtentions
    {
        /// <summary>
        /// Get file select dialog filter.
        /// </summary>
        /// <param name="providerType"> Data Provider Type</param>
        public static string GetFileSelectDialogFilter(this DataProviderType providerType)
        {
            // Any provider type without a case here, such as AmeliaDB, leaves the filter null, so
            // callers get null for sources not picked through a file dialog.
            string filter = null;
            switch (providerType)
            {
                case DataProviderType.ShapeFile:
                    filter = Resources.SimpleImportForm_ShapeFile_Filter;
                    break;
                case DataProviderType.ExcelFile:
                    filter = Resources.SimpleImportForm_Excelfile_Filter;
                    break;
                case DataProviderType.XMLFile:
                    filter = Resources.SimpleImportForm_XMLFile_Filter;
                    break;
                case DataProviderType.ODBC:
                    filter = Resources.ImportForm_ODBC_Filter;
                    break;
                case DataProviderType.Geodatabse:
                    filter = Resources.ImportForm_Geodatabase_Filter;
                    break;
                case DataProviderType.CADFile:
                    filter = Resources.ImportForm_AutoCADFile_Filter;
                    break;
            }
            return filter;
        }

        /// <summary>
        /// Get import data provider.
        /// </summary>
        /// <param name="workItem"> WorkItem</param>
        /// <param name="type"> Data Provider Type</param>
        public static IImportUIDataProvider GetImportDataProvider(WorkItem workItem, DataProviderType type, object pathOrContainer, bool loadSource = true)
        {
            IImportUIDataProvider importDataProvider = null;
            string projectionString = null;
            // The setup service is optional; when it is not registered the projection stays null
            // and the shape-file provider receives null.
            ISetupDataAccessor setupDataAccessor = workItem.Services.Get<ISetupDataAccessor>();
            if (setupDataAccessor != null)
            {
                projectionString = setupDataAccessor.GetMapProjectionString();
            }

            switch (type)
            {
                case DataProviderType.ExcelFile:
                    // For Excel and shape files a non-string argument skips construction entirely,
                    // so the method returns null instead of a provider.
                    if (pathOrContainer is string)
                    {
                        importDataProvider = new AmeliaSpreadsheetDataProvider(pathOrContainer as string, null, null);
                        // Passing loadSource as false returns the provider without reading its
                        // source, leaving the caller to call LoadSource later.
                        if (loadSource)
                        {
                            (importDataProvider as DataTableSourceProviderBase).LoadSource();
                        }
                    }
                    break;
                case DataProviderType.ShapeFile:
                    if (pathOrContainer is string)
                    {
                        importDataProvider = new AmeliaShapeFileDataProvider(pathOrContainer as string, projectionString);
                        if (loadSource)
                        {
                            (importDataProvider as DataTableSourceProviderBase).LoadSource();
                        }
                    }
                    break;
                case DataProviderType.AmeliaDB:
                    // An IDataTableContainer argument is used directly; any other value, including
                    // a path string or null, falls back to the container registered in the work
                    // item's services.
                    if (pathOrContainer is IDataTableContainer)
                    {
                        importDataProvider = new AmeliaDatabaseDataProvider(pathOrContainer as IDataTableContainer);
                    }
                    else
                    {
                        IDataTableContainer tableContainer = workItem.Services.Get<IDataTableContainer>(); 
                        importDataProvider = new AmeliaDatabaseDataProvider(tableContainer);
                    }
                    break;
                case DataProviderType.XMLFile:
                    // Unlike the Excel and shape-file cases, this case and the ODBC, Geodatabase
                    // and CAD cases do not check the argument type, so a non-string value becomes
                    // null through the as cast and is handed to the constructor.
                    importDataProvider = new AmeliaXMLFileDataProvider(pathOrContainer as string);
                    if (loadSource)
                    {
                        (importDataProvider as DataTableSourceProviderBase).LoadSource();
                    }
                    break;
                case DataProviderType.ODBC:
                    importDataProvider = new AmeliaODBCDataProvider(pathOrContainer as string);
                    if (loadSource)
                    {
                        (importDataProvider as DataTableSourceProviderBase).LoadSource();
                    }
                    break;
                case DataProviderType.Geodatabse:
                    importDataProvider = new AmeliaGeodatabaseDataProvider(pathOrContainer as string);
                    if (loadSource)
                    {
                        (importDataProvider as DataTableSourceProviderBase).LoadSource();
                    }
                    break;
                case DataProviderType.CADFile:
                    importDataProvider = new AmeliaCadDataProvider(pathOrContainer as string);
                    if (loadSource)
                    {
                        (importDataProvider as DataTableSourceProviderBase).LoadSource();
                    }
                    break;
            }
            // Provider types with no case here leave the result null.
            return importDataProvider;
        }

        /// <summary>
        /// Checkthe name of the ODBC column.
        /// </summary>
        /// <param name="columnName">Column Name</param>
        /// <returns>True or false</returns>
        public static bool CheckODBCColumnName(this string columnName)
        {
            // The first character must be a Unicode letter or underscore, followed by at most 127
            // letters, digits, @, $, # or underscores, so names run from 1 to 128 characters; for
            // example "_Col1" matches, while "1Col" and an empty string fail.
            System.Text.RegularExpressions.Regex odbcRegex = new System.Text.RegularExpressions.Regex(@"^[\p{L}_][\p{L}\p{N}@$#_]{0,127}$");
            if (odbcRegex.IsMatch(columnName))
            {
                return true;
            }
            return false;
        }

        public static bool CheckGeodatabaseTableName(this string tableName)
        {
            // This check narrows the leading character to an ASCII letter or underscore, so a name
            // such as "Élan", which the second pattern alone would accept, is rejected here, while
            // "Roads_2" passes both checks.
            System.Text.RegularExpressions.Regex dataRegex = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z_]");
            if (dataRegex.IsMatch(tableName))
            {
                // This is the same identifier pattern as the ODBC column check, which caps the
                // total length at 128 characters.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[\p{L}_][\p{L}\p{N}@$#_]{0,127}$");
                return regex.IsMatch(tableName);
            }
            return false;
        }
    }
}
