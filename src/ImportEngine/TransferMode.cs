namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// How converted rows are written into a model table. The names are stored in files and shown to users.
    /// </summary>
    public enum TransferMode
    {
        /// <summary>
        /// Inserts every row.
        /// </summary>
        Append,
        /// <summary>
        /// Changes the rows with the same MUID and inserts the rest.
        /// </summary>
        Update,
        /// <summary>
        /// Clears the table, then inserts every row.
        /// </summary>
        Replace
    }
}
