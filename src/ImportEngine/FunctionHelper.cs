using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// What the engine knows of the model: its point and link tables and the geometry columns.
    /// Geometry travels as WKT in "geometry"; points as X, Y; link ends as FromX, FromY, ToX, ToY.
    /// </summary>
    public static class FunctionHelper
    {
        internal const string GeometryField = "geometry";
        private const string PointTableName = "am_Node";
        private const string LinkTableName = "am_Link";
        internal static readonly string[] PointFields = { "X", "Y" };
        internal static readonly string[] LinkFields = { "FromX", "FromY", "ToX", "ToY" };

        /// <summary>
        /// Whether the table is the model's point table.
        /// </summary>
        public static bool IsPointGeoTable(string tableName)
        {
            return string.Equals(tableName, PointTableName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the table is the model's link table.
        /// </summary>
        public static bool IsLinkGeoTable(string tableName)
        {
            return string.Equals(tableName, LinkTableName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The coordinate and geometry column names: X, Y, FromX, FromY, ToX, ToY, geometry.
        /// </summary>
        public static IEnumerable<string> GetPreDefinedConstGeoFields()
        {
            return new[] { "X", "Y", "FromX", "FromY", "ToX", "ToY", GeometryField };
        }

        /// <summary>
        /// The coordinate columns of a table: X, Y for the point table, FromX…ToY for the link table, else none.
        /// </summary>
        internal static string[] GetCoordinateFields(string tableName)
        {
            if (IsPointGeoTable(tableName))
                return PointFields;
            return IsLinkGeoTable(tableName) ? LinkFields : new string[0];
        }

        /// <summary>
        /// A WKT POINT from two coordinates, or a LINESTRING from two or more points.
        /// </summary>
        internal static string ToWkt(IList<double> coordinates)
        {
            var points = new List<string>();
            for (int i = 0; i + 1 < coordinates.Count; i += 2)
            {
                points.Add(coordinates[i].ToString("R", CultureInfo.InvariantCulture) + " "
                           + coordinates[i + 1].ToString("R", CultureInfo.InvariantCulture));
            }
            return string.Format(points.Count == 1 ? "POINT ({0})" : "LINESTRING ({0})", string.Join(", ", points));
        }

        /// <summary>
        /// The x and y of every vertex of a WKT geometry, in order; empty for an empty text.
        /// </summary>
        internal static List<double> ParseWktCoordinates(string wkt)
        {
            var coordinates = new List<double>();
            if (string.IsNullOrEmpty(wkt))
                return coordinates;
            foreach (Match vertex in Regex.Matches(wkt, @"(-?[\d.]+(?:[eE][-+]?\d+)?)\s+(-?[\d.]+(?:[eE][-+]?\d+)?)"))
            {
                coordinates.Add(double.Parse(vertex.Groups[1].Value, CultureInfo.InvariantCulture));
                coordinates.Add(double.Parse(vertex.Groups[2].Value, CultureInfo.InvariantCulture));
            }
            return coordinates;
        }
    }
}
