using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaODBCDataProvider : DataTableSourceProviderBase
    {
        public AmeliaODBCDataProvider(string shapeFilePath)
        {
            EngineDataParser = new ODBCDataParser(shapeFilePath);
        }

        public override Data.DataProviderType ProviderType
        {
            get { return Data.DataProviderType.ODBC; }
        }
    }
}
