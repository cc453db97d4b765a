namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// The direction of a conversion. The forms and editors use different names for the same direction.
    /// </summary>
    public enum ConvertMode
    {
        /// <summary>
        /// The model database is the target.
        /// </summary>
        TableToMultiTables = 0,
        ImportFromSpatial = 0,
        Import = 0,
        ByAttribute = 0,
        /// <summary>
        /// The model database is the source.
        /// </summary>
        MultiTablesToTable = 1,
        Export = 1,
        /// <summary>
        /// Neither source nor target is the model database.
        /// </summary>
        MultiTablesToMultiTables = 2,
        Convert = 2
    }
}
