using System;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// Raised once for each source row a mapping group reads.
    /// </summary>
    public class MappingGroupRowDataImportedEventArgs : EventArgs
    {
        public MappingGroupRowDataImportedEventArgs(string srcTableName)
        {
            SrcTableName = srcTableName;
        }

        /// <summary>
        /// Gets the name of the source table the row comes from.
        /// </summary>
        public string SrcTableName { get; private set; }
    }
}
