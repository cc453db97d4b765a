using System.Data;
using System.IO;
using System.Linq;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// A shapefile, through GDAL's ogr2ogr: one table named after the file, its attributes plus the geometry as WKT
    /// in the column "geometry", in the map projection when one is given.
    /// </summary>
    public class ShapeFileDataParser : IEngineDataParser
    {
        private readonly string _path;
        private readonly string _destinationProjection;

        public ShapeFileDataParser(string path, string destinationProjection)
        {
            _path = path;
            _destinationProjection = destinationProjection;
        }

        public DataSet ParseData()
        {
            if (!DataParserHelper.CheckSource(_path, false))
                return new DataSet();
            DataSet ds = DataParserHelper.ReadLayers(_path, _GetProjectionOption("-t_srs"));
            ds.Tables[0].TableName = Path.GetFileNameWithoutExtension(_path);
            if (ds.Tables[0].Rows.Count == 0)
                throw new InvalidDataException(string.Format("The shape file \"{0}\" has no features.", _path));
            return ds;
        }

        /// <summary>
        /// Writes the first table as the shapefile, in the map projection when one is given.
        /// </summary>
        public void SaveData(DataSet ds)
        {
            string[] options = { "-f", "ESRI Shapefile", "-overwrite" };
            DataParserHelper.WriteLayer(ds.Tables[0], _path, Path.GetFileNameWithoutExtension(_path), options.Concat(_GetProjectionOption("-a_srs")).ToArray());
        }

        private string[] _GetProjectionOption(string option)
        {
            return string.IsNullOrEmpty(_destinationProjection) ? new string[0] : new[] { option, _destinationProjection };
        }
    }
}
