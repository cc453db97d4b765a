using System;
using System.Data;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// A CAD drawing (.dxf), through GDAL's ogr2ogr: one table per CAD layer, with the entities' attributes and the
    /// geometry as WKT in the column "geometry". A source only.
    /// </summary>
    public class DwgDataParser : IEngineDataParser
    {
        private readonly string _path;

        public DwgDataParser(string path)
        {
            _path = path;
        }

        public DataSet ParseData()
        {
            if (!DataParserHelper.CheckSource(_path, false))
                return new DataSet();
            DataTable entities = DataParserHelper.ReadLayers(_path).Tables[0];
            DataSet ds = new DataSet();
            foreach (DataRow row in entities.Rows)
            {
                string layer = row["Layer"].ToString();
                if (!ds.Tables.Contains(layer))
                {
                    DataTable table = entities.Clone();
                    table.TableName = layer;
                    ds.Tables.Add(table);
                }
                ds.Tables[layer].ImportRow(row);
            }
            return ds;
        }

        public void SaveData(DataSet ds)
        {
            throw new NotSupportedException("A CAD file can not be a target.");
        }
    }
}
