using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LANNOLOR.Amelia.DataModule.Interface.Services;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    public partial class Converter
    {
        /// <summary>
        /// The link fields that hold the MUIDs of the points a link connects.
        /// </summary>
        private static readonly string[] _connectionFields = { "FromNode", "ToNode" };

        /// <summary>
        /// The x and y of each point of the model's point table, by MUID, as the table is now.
        /// </summary>
        private static Dictionary<string, double[]> _ReadPoints(IDataTableContainer container)
        {
            Dictionary<string, double[]> points = new Dictionary<string, double[]>();
            IMUTable table = container.ActiveModelTables.FirstOrDefault(x => FunctionHelper.IsPointGeoTable(x.TableName));
            if (table == null)
                return points;
            DataTable rows = container.DataSource.GetRows(table.TableName);
            DataColumn muid = rows.Columns.Cast<DataColumn>().FirstOrDefault(x => _IsMuid(x.ColumnName));
            if (muid == null || !rows.Columns.Contains(FunctionHelper.GeometryField))
                return points;
            foreach (DataRow row in rows.Rows)
            {
                List<double> vertices = FunctionHelper.ParseWktCoordinates(row[FunctionHelper.GeometryField] as string);
                if (vertices.Count >= 2 && row[muid] != DBNull.Value)
                    points[row[muid].ToString()] = new[] { vertices[0], vertices[1] };
            }
            return points;
        }

        /// <summary>
        /// Moves each end of a link (FromX, FromY, ToX, ToY; NaN when not mapped): with GeoFromConnection onto the
        /// point its FromNode/ToNode names, else with SnapTolerance onto the nearest point within it.
        /// </summary>
        private void _ApplyTopology(double[] coordinates, Dictionary<string, object> values, Dictionary<string, double[]> points)
        {
            for (int end = 0; end < 2; end++)
            {
                double[] point = null;
                object node;
                if (_geoFromConnection && values.TryGetValue(_connectionFields[end], out node) && node != DBNull.Value)
                    points.TryGetValue(node.ToString(), out point);
                double x = coordinates[2 * end];
                double y = coordinates[2 * end + 1];
                if (point == null && _snapTolerance.HasValue && !double.IsNaN(x) && !double.IsNaN(y))
                {
                    point = points.Values.Where(p => _Distance(p, x, y) <= _snapTolerance.Value)
                        .OrderBy(p => _Distance(p, x, y)).FirstOrDefault();
                }
                if (point != null)
                {
                    coordinates[2 * end] = point[0];
                    coordinates[2 * end + 1] = point[1];
                }
            }
        }

        private static double _Distance(double[] point, double x, double y)
        {
            return Math.Sqrt((point[0] - x) * (point[0] - x) + (point[1] - y) * (point[1] - y));
        }
    }
}
