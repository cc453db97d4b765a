namespace LANNOLOR.Amelia.Tools.ImportUI
{
    /// <summary>
    /// The view of the advanced import manager, as its presenter sees it.
    /// </summary>
    public interface IAdvanceImportForm
    {
    }
}
