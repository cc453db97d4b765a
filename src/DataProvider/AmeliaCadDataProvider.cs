using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaCadDataProvider : DataTableSourceProviderBase
    {
        public AmeliaCadDataProvider(string shapeFilePath)
        {
            EngineDataParser = new DwgDataParser(shapeFilePath);
        }


        public override Amelia.Tools.ImportUI.Data.DataProviderType ProviderType
        {
            get { return Amelia.Tools.ImportUI.Data.DataProviderType.CADFile; }
        }
    }
}
