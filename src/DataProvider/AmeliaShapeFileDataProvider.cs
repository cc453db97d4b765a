/*
 * Offers a shapefile as an import source: the constructor hands ShapeFileDataParser both the path
 * and destinationProj, and the base loads, lists, types and saves through that parser.
 */
using LANNOLOR.Amelia.Tools.ImportTool.ImportEngine.DataParser;

namespace LANNOLOR.Amelia.Tools.ImportUI.DataProvider
{
    public class AmeliaShapeFileDataProvider : DataTableSourceProviderBase
    {

        public AmeliaShapeFileDataProvider(string shapeFilePath, string destinationProj)
        {
            EngineDataParser = new ShapeFileDataParser(shapeFilePath, destinationProj);
        }

        public override Data.DataProviderType ProviderType
        {
            get { return Data.DataProviderType.ShapeFile; }
        }
    }
}
