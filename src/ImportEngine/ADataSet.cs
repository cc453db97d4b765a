using System.Data;
using LANNOLOR.Amelia.DataModule.Interface.Services;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// The data a conversion reads or writes: a DataSet, the model database (IDataTableContainer), or null.
    /// </summary>
    public class ADataSet
    {
        /// <summary>
        /// Gets or sets the data: a DataSet, an IDataTableContainer, or null.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets a table of the data, or null when there is none of that name.
        /// </summary>
        public ADataTable GetDataTable(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return null;
            DataSet dataSet = Data as DataSet;
            if (dataSet != null)
                return dataSet.Tables.Contains(tableName) ? new ADataTable(dataSet.Tables[tableName]) : null;
            IDataTableContainer container = Data as IDataTableContainer;
            IMUTable table = container != null ? container.GetCSTable(tableName) : null;
            return table != null ? new ADataTable(table) : null;
        }
    }
}
