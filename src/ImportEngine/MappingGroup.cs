using System;
using System.Collections.Generic;
using System.Linq;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// The mappings from one source table into one target table.
    /// </summary>
    public class MappingGroup
    {
        internal MappingGroup(string sourceTableName, string targetTableName, TransferMode transferMode)
        {
            SourceTableName = sourceTableName;
            TargetTableName = targetTableName;
            TransferMode = transferMode;
            Mappings = new List<Mapping>();
            AllMappings = new List<Mapping>();
            VariableMappings = new List<Mapping>();
        }

        public string SourceTableName { get; private set; }

        public string TargetTableName { get; private set; }

        /// <summary>
        /// Gets the key mapping (matched on by Update), or null.
        /// </summary>
        public Mapping PrimaryMapping { get; private set; }

        /// <summary>
        /// Gets the mappings that are neither the key nor coordinates or geometry.
        /// </summary>
        public List<Mapping> Mappings { get; private set; }

        /// <summary>
        /// Gets the coordinate and geometry mappings, or null when there are none.
        /// </summary>
        public GeometryMapping GeometryMapping { get; private set; }

        /// <summary>
        /// Gets the transfer mode the rows are written with.
        /// </summary>
        public TransferMode TransferMode { get; internal set; }

        /// <summary>
        /// The job section's own transfer mode (its SelectionMode), or null when the group takes the mode passed to Convert.
        /// </summary>
        internal TransferMode? SelectionMode { get; set; }

        /// <summary>
        /// Gets the number of target rows the last conversion inserted or changed.
        /// </summary>
        public int EffectedImportedDataCount { get; internal set; }

        /// <summary>
        /// Every target mapping, in the order defined.
        /// </summary>
        internal List<Mapping> AllMappings { get; private set; }

        /// <summary>
        /// The assignments of job variables, which are computed per row but not written.
        /// </summary>
        internal List<Mapping> VariableMappings { get; private set; }

        /// <summary>
        /// The filter (DataColumn.Expression syntax), sort (DataView.Sort syntax) and distinct columns
        /// (comma separated; empty or "True" for all) of the source rows; null when not set.
        /// </summary>
        internal string Filter { get; set; }

        internal string Sort { get; set; }

        internal string Distinct { get; set; }

        /// <summary>
        /// Adds a target mapping; the key is kept as PrimaryMapping, coordinates and geometry in GeometryMapping.
        /// </summary>
        internal void AddMapping(Mapping mapping, bool isKey)
        {
            string geoField = FunctionHelper.GetPreDefinedConstGeoFields()
                .FirstOrDefault(x => string.Equals(x, mapping.TargetColumn, StringComparison.OrdinalIgnoreCase));
            if (geoField != null && !isKey)
                mapping = new Mapping(mapping.SourceColumn, mapping.Expression, geoField);
            AllMappings.Add(mapping);
            if (isKey)
            {
                PrimaryMapping = mapping;
            }
            else if (geoField != null)
            {
                if (GeometryMapping == null)
                    GeometryMapping = new GeometryMapping();
                if (mapping.SourceColumn != null)
                    GeometryMapping.SrcTargetCoordinateMappings[mapping.SourceColumn] = geoField;
                else
                    GeometryMapping.SrcExpressionTargetMappings[mapping.Expression] = geoField;
            }
            else
            {
                Mappings.Add(mapping);
            }
        }
    }
}
