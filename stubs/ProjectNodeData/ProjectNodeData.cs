/*
 * Stand-in for the shell's project-node data interfaces (LANNOLOR.Amelia.ProjectNodeData.Interface).
 * The views import the namespace but use nothing from it; this marker type only makes the namespace exist.
 */
namespace LANNOLOR.Amelia.ProjectNodeData.Interface
{
    /// <summary>Marker: makes the namespace exist; nothing uses it.</summary>
    public static class ProjectNodeDataNamespaceMarker
    {
    }
}
