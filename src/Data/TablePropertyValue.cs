namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// A row of the section tree.
    /// </summary>
    public class TablePropertyValue
    {
        public TableNodeType TableNodeType { get; set; }

        public string Property { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Whether Value is an expression rather than a source field.
        /// </summary>
        public bool IsExpression { get; set; }
    }
}
