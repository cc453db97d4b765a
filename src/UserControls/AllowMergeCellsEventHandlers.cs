namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    /// <summary>
    /// Handles the request whether cells of a column may be merged
    /// </summary>
    public delegate void AllowMergeColumnCellsEventHandler(object sender, AllowMergeColumnCellsEventArgs e);

    /// <summary>
    /// Handles the request whether cells of a row may be merged
    /// </summary>
    public delegate void AllowMergeRowCellsEventHandler(object sender, AllowMergeRowCellsEventArgs e);
}
