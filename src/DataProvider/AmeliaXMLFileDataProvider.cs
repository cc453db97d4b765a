/*
 * Makes an XML file available as a data-table source: the constructor hands the path to an
 * XMLFileDataParser stored in the base class's EngineDataParser, and ProviderType reports XMLFile.
 */
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaXMLFileDataProvider : DataTableSourceProviderBase
    {
        public AmeliaXMLFileDataProvider(string xmlFilePath)
        {
            EngineDataParser = new XMLFileDataParser(xmlFilePath);
        }

        /// <summary>
        /// Returns XMLFile whatever path was passed in.
        /// </summary>
        public override LANNOLOR.Amelia.Tools.ImportUI.Data.DataProviderType ProviderType
        {
            get { return LANNOLOR.Amelia.Tools.ImportUI.Data.DataProviderType.XMLFile; }
        }
    }
}
