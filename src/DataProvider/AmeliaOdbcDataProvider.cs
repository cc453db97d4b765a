/*
 * Offers an ODBC source for import by giving the base an ODBCDataParser for the path; all loading,
 * listing, typing and saving run in the base.
 */
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaODBCDataProvider : DataTableSourceProviderBase
    {
        public AmeliaODBCDataProvider(string odbcFilePath)
        {
            EngineDataParser = new ODBCDataParser(odbcFilePath);
        }

        public override Data.DataProviderType ProviderType
        {
            get { return Data.DataProviderType.ODBC; }
        }
    }
}
