using System.Collections.Generic;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// The mappings of a group whose targets are coordinates or the geometry.
    /// </summary>
    public class GeometryMapping
    {
        internal GeometryMapping()
        {
            SrcTargetCoordinateMappings = new Dictionary<string, string>();
            SrcExpressionTargetMappings = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the target coordinate (X, Y, FromX, FromY, ToX, ToY or geometry) of each source column.
        /// </summary>
        public Dictionary<string, string> SrcTargetCoordinateMappings { get; private set; }

        /// <summary>
        /// Gets the target coordinate (X, Y, FromX, FromY, ToX, ToY or geometry) of each expression.
        /// </summary>
        public Dictionary<string, string> SrcExpressionTargetMappings { get; private set; }
    }
}
