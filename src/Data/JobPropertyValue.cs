namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// A row of the job tree.
    /// </summary>
    public class JobPropertyValue
    {
        public JobNodeType JobNodeType { get; set; }

        public string Property { get; set; }

        public string Value { get; set; }
    }
}
