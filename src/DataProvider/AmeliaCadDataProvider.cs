/*
 * Offers a CAD drawing as an import source: the constructor gives the base a DwgDataParser for the
 * path, and the base loads, lists, types and saves through it.
 */
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaCadDataProvider : DataTableSourceProviderBase
    {
        public AmeliaCadDataProvider(string cadFilePath)
        {
            EngineDataParser = new DwgDataParser(cadFilePath);
        }


        public override Amelia.Tools.ImportUI.Data.DataProviderType ProviderType
        {
            get { return Amelia.Tools.ImportUI.Data.DataProviderType.CADFile; }
        }
    }
}
