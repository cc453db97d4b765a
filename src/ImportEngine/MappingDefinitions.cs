using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// The kind of a row of the mapping grid.
    /// </summary>
    public enum MappingDefinitionType
    {
        /// <summary>
        /// A table mapping.
        /// </summary>
        Map,
        /// <summary>
        /// A field mapping: a source field or an expression.
        /// </summary>
        MapwithExpression,
        /// <summary>
        /// The blank row that adds a field mapping.
        /// </summary>
        PlaceHolder,
        /// <summary>
        /// The blank row that adds a table mapping.
        /// </summary>
        Submit
    }

    /// <summary>
    /// A source and a target, of a table or of a field.
    /// </summary>
    public abstract class SourceTargetMapping
    {
        protected SourceTargetMapping()
        {
        }

        protected SourceTargetMapping(string source, string target, MappingDefinitionType type)
        {
            Source = source;
            Target = target;
            MappingDefineType = type;
        }

        [XmlAttribute("source")]
        public string Source { get; set; }

        [XmlAttribute("target")]
        public string Target { get; set; }

        [XmlAttribute("type")]
        public MappingDefinitionType MappingDefineType { get; set; }
    }

    /// <summary>
    /// Maps a source table to a target table.
    /// </summary>
    public class TableMappingDefinition : SourceTargetMapping
    {
        public TableMappingDefinition()
        {
        }

        public TableMappingDefinition(string source, string target, MappingDefinitionType type)
            : base(source, target, type)
        {
        }
    }

    /// <summary>
    /// Maps a source field, or an expression over the source fields, to a target field.
    /// </summary>
    public class FieldMappingDefinition : SourceTargetMapping
    {
        public FieldMappingDefinition()
        {
        }

        public FieldMappingDefinition(string source, string target, MappingDefinitionType type)
            : base(source, target, type)
        {
        }

        /// <summary>
        /// The expression (DataColumn.Expression syntax) used instead of a source field.
        /// </summary>
        [XmlAttribute("expression")]
        public string Expression { get; set; }

        /// <summary>
        /// The type of the source field.
        /// </summary>
        [XmlAttribute("data_type")]
        public DbType DataType { get; set; }

        [XmlAttribute("unit")]
        public string UnitDescription { get; set; }

        /// <summary>
        /// Whether the target field is the key that rows are matched on.
        /// </summary>
        [XmlAttribute("is_key")]
        public bool IsKey { get; set; }
    }

    /// <summary>
    /// A table mapping with its field mappings.
    /// </summary>
    public class TableFieldsDefinition
    {
        public TableFieldsDefinition()
        {
            Fields = new List<FieldMappingDefinition>();
        }

        public TableMappingDefinition Table { get; set; }

        public List<FieldMappingDefinition> Fields { get; set; }
    }
}
