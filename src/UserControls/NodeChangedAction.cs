namespace LANNOLOR.Amelia.Tools.ImportUI.UserControls
{
    /// <summary>
    /// Enums the node change action
    /// </summary>
    public enum NodeChangedAction
    {
        /// <summary>
        /// Node was added
        /// </summary>
        Add,
        /// <summary>
        /// Node was removed
        /// </summary>
        Remove,
        /// <summary>
        /// Node was inserted
        /// </summary>
        Insert,
        /// <summary>
        /// Node was moved to the top
        /// </summary>
        MoveTop,
        /// <summary>
        /// Node was moved up
        /// </summary>
        MoveUp,
        /// <summary>
        /// Node was moved down
        /// </summary>
        MoveDown,
        /// <summary>
        /// Node was moved to the bottom
        /// </summary>
        MoveBottom
    }
}
