using System.Data;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// Reads a source's data into a data set, and writes a data set to a target.
    /// </summary>
    public interface IEngineDataParser
    {
        /// <summary>
        /// Reads the data; the table names are the same on every parse.
        /// </summary>
        DataSet ParseData();

        /// <summary>
        /// Writes the data set.
        /// </summary>
        void SaveData(DataSet ds);
    }
}
