namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// Fills a target column from a source column or from an expression over the source columns.
    /// </summary>
    public class Mapping
    {
        internal Mapping(string sourceColumn, string expression, string targetColumn)
        {
            SourceColumn = sourceColumn;
            Expression = expression;
            TargetColumn = targetColumn;
        }

        /// <summary>
        /// Gets the source column, or null when the expression is used.
        /// </summary>
        public string SourceColumn { get; private set; }

        /// <summary>
        /// Gets the expression (DataColumn.Expression syntax), or null when the source column is used.
        /// </summary>
        public string Expression { get; private set; }

        /// <summary>
        /// Gets the target column.
        /// </summary>
        public string TargetColumn { get; private set; }
    }
}
