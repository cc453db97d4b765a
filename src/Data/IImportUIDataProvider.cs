using System;
using System.Collections.Generic;
using System.Data;
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine;

namespace LANNOLOR.Amelia.Tools.ImportUI.Data {
    /// <summary>
    /// Interface for data provider
    /// </summary>
    public interface IImportUIDataProvider {
        /// <summary>
        /// Get the provider type
        /// </summary>
        DataProviderType ProviderType { get; }
        /// <summary>
        /// Gets the DataSource object
        /// </summary>
        object DataSource { get; }
        /// <summary>
        /// Gets all table names.
        /// </summary>
        /// <returns>Table names</returns>
        List<string> GetAllTableNames();
        /// <summary>
        /// Gets the field names of specified table.
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <returns>Field names</returns>
        List<string> GetTableFieldNames(string tableName);
        /// <summary>
        /// Gets the field unit of specified field.
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <param name="field">Field name</param>
        /// <returns>Field unit</returns>
        string GetFieldUnit(string tableName, string field);
        /// <summary>
        /// Gets the field datatype of specified field.
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <param name="field">Field name</param>
        /// <returns>DbType datatype</returns>
        DbType GetFieldDataType(string tableName, string field);

        /// <summary>
        /// create dateset schema for preving the data
        /// </summary>
        DataSet CreatePreviewDatasetSchema(Converter converter);

        /// <summary>
        /// code the field is the name is in '[]'
        /// </summary>
        void FieldCodeDataSet(DataSet ds);

        /// <summary>
        /// Save DataSchema and Script to the target database
        /// </summary>
        /// <param name="ds">dataset</param>
        void Save(DataSet ds);
    }
}
