namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// The priority of a validation message; H and M are the Advanced form's names for Error and Warning.
    /// </summary>
    public enum MsgPriority
    {
        /// <summary>
        /// Stops the conversion.
        /// </summary>
        Error,
        H = Error,
        /// <summary>
        /// Worth knowing; does not stop the conversion.
        /// </summary>
        Warning,
        M = Warning,
        /// <summary>
        /// Information on something that went well.
        /// </summary>
        Passed
    }
}
