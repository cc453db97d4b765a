using System.Data;
using System.IO;
using System.Linq;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// A File Geodatabase (a .gdb folder), through GDAL's ogr2ogr: one table per feature class or table, the geometry
    /// as WKT in the column "geometry".
    /// </summary>
    public class GeoDatabaseDataParser : IEngineDataParser
    {
        private readonly string _path;

        public GeoDatabaseDataParser(string path)
        {
            _path = path;
        }

        public DataSet ParseData()
        {
            if (!DataParserHelper.CheckSource(_path, true))
                return new DataSet();
            return DataParserHelper.ReadLayers(_path);
        }

        /// <summary>
        /// Writes each table as a feature class (a table when it has no geometry), replacing one of the same name;
        /// an empty folder (a new .gdb folder made in the folder browser) becomes a new geodatabase.
        /// </summary>
        public void SaveData(DataSet ds)
        {
            if (Directory.Exists(_path) && !Directory.EnumerateFileSystemEntries(_path).Any())
                Directory.Delete(_path);
            foreach (DataTable table in ds.Tables)
            {
                DataParserHelper.WriteLayer(table, _path, table.TableName, "-f", "OpenFileGDB", "-overwrite");
            }
        }
    }
}
