using System.Collections.Generic;

namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// A section of a job: its row, and its property and assignment rows.
    /// </summary>
    public class SectionConfiguration
    {
        public SectionConfiguration()
        {
            SectionProps = new List<TablePropertyValue>();
        }

        /// <summary>
        /// The section row: Property is the name, Value "True"/"False" (enabled).
        /// </summary>
        public TablePropertyValue Section { get; set; }

        public List<TablePropertyValue> SectionProps { get; set; }

        /// <summary>
        /// Gets the property or "Assignment" row of that name, or null.
        /// </summary>
        public TablePropertyValue this[string property]
        {
            get
            {
                return SectionProps.Find(x => x.Property == property
                                              && (x.TableNodeType == TableNodeType.Property
                                                  || x.TableNodeType == TableNodeType.Assignment));
            }
        }

        /// <summary>
        /// Gets the rows of a kind, in order.
        /// </summary>
        public List<TablePropertyValue> GetAllPropertyValuesByType(TableNodeType type)
        {
            return SectionProps.FindAll(x => x.TableNodeType == type);
        }
    }
}
