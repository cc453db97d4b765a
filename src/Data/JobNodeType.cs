namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// The kind of a row of the job tree.
    /// </summary>
    public enum JobNodeType
    {
        /// <summary>
        /// The job itself: Property is its name, Value "True"/"False" (enabled).
        /// </summary>
        Job,
        /// <summary>
        /// A fixed job property: Source, SourceType, SourceMask, Target, TargetType, TargetMask, JobMode.
        /// </summary>
        JobProperty,
        /// <summary>
        /// The "Variables" header: Value "True"/"False" (enabled).
        /// </summary>
        JobVariable,
        /// <summary>
        /// The "Topology" header: Value "True"/"False" (enabled).
        /// </summary>
        JobTopology,
        /// <summary>
        /// A variable: Property is its name, Value its type (string, double, int, bool, datetime).
        /// </summary>
        JobPropertyVariable,
        /// <summary>
        /// A topology setting: Property is one of ImportPropertyJobTopologyConst, Value its setting.
        /// </summary>
        JobPropertyTopology
    }
}
