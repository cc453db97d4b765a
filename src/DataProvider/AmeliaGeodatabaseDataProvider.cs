/*
 * Offers a geodatabase as an import source: the constructor gives the base a GeoDatabaseDataParser
 * for the path, and the base loads, lists, types and saves through it.
 */
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaGeodatabaseDataProvider  : DataTableSourceProviderBase
    {
        public AmeliaGeodatabaseDataProvider(string geodatabasePath)
        {
            EngineDataParser = new GeoDatabaseDataParser(geodatabasePath);
        }

        public override Amelia.Tools.ImportUI.Data.DataProviderType ProviderType
        {
            get { return Amelia.Tools.ImportUI.Data.DataProviderType.Geodatabse; }
        }
    }
}
