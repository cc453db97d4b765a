namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// The kind of a row of the section tree.
    /// </summary>
    public enum TableNodeType
    {
        /// <summary>
        /// The section itself: Property is its name, Value "True"/"False" (enabled).
        /// </summary>
        Section,
        /// <summary>
        /// A section property: Source, Target, SelectionMode, Sort, Filter, Distinct, LoadCache, SaveTarget.
        /// </summary>
        Property,
        /// <summary>
        /// The "Assignment" header.
        /// </summary>
        Assignment,
        /// <summary>
        /// An assignment: Property is the target field or a job variable, Value a source field or an expression.
        /// </summary>
        Field
    }
}
