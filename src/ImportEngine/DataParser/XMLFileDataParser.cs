using System.Data;
using System.IO;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser
{
    /// <summary>
    /// An XML file read and written by the data set; the .pfs file beside it is the XML schema of its structure.
    /// </summary>
    public class XMLFileDataParser : IEngineDataParser
    {
        private readonly string _path;

        public XMLFileDataParser(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Reads the schema from the .pfs file when there is one (else the XML gives the structure), then the data.
        /// </summary>
        public DataSet ParseData()
        {
            if (!DataParserHelper.CheckSource(_path, false))
                return new DataSet();
            DataSet ds = new DataSet();
            if (File.Exists(Path.ChangeExtension(_path, "pfs")))
                ds.ReadXmlSchema(Path.ChangeExtension(_path, "pfs"));
            ds.ReadXml(_path);
            return ds;
        }

        /// <summary>
        /// Writes the data, and its schema to the .pfs file.
        /// </summary>
        public void SaveData(DataSet ds)
        {
            ds.WriteXmlSchema(Path.ChangeExtension(_path, "pfs"));
            ds.WriteXml(_path);
        }
    }
}
