/*
 * Stand-in for the shell's infrastructure constants (LANNOLOR.Amelia.Infrastructure.Interface.Constants):
 * the names under which the shell registers its menu site and its floating-window workspace.
 */
namespace LANNOLOR.Amelia.Infrastructure.Interface.Constants
{
    public static class UIExtensionSiteNames
    {
        /// <summary>The Tools menu of the shell's main window.</summary>
        public const string ToolsMenu = "ToolsMenu";
    }

    public static class WorkspaceNames
    {
        /// <summary>The workspace that shows smart parts in floating windows.</summary>
        public const string DockManagerWorkspace = "DockManagerWorkspace";
    }
}
