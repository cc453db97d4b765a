using System.Collections.Generic;

namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// A job: its row, and its property, variable and topology rows.
    /// </summary>
    public class JobConfiguration
    {
        public JobConfiguration()
        {
            JobProps = new List<JobPropertyValue>();
        }

        /// <summary>
        /// The job row: Property is the name, Value "True"/"False" (enabled).
        /// </summary>
        public JobPropertyValue Job { get; set; }

        public List<JobPropertyValue> JobProps { get; set; }

        /// <summary>
        /// Gets the property, "Variables" or "Topology" row of that name, or null.
        /// </summary>
        public JobPropertyValue this[string property]
        {
            get
            {
                return JobProps.Find(x => x.Property == property
                                          && (x.JobNodeType == JobNodeType.JobProperty
                                              || x.JobNodeType == JobNodeType.JobVariable
                                              || x.JobNodeType == JobNodeType.JobTopology));
            }
        }
    }
}
