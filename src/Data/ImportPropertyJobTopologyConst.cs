namespace LANNOLOR.Amelia.Tools.ImportUI.Data
{
    /// <summary>
    /// The topology settings a job offers, in the order the job editor adds them.
    /// </summary>
    public class ImportPropertyJobTopologyConst
    {
        /// <summary>
        /// Link ends within this distance (m) of a point of the model's point table are moved onto it.
        /// </summary>
        public const string SnapTolerance = "SnapTolerance";

        /// <summary>
        /// "True": link geometry is drawn between the points the link connects.
        /// </summary>
        public const string GeoFromConnection = "GeoFromConnection";
    }
}
