/*
 * Fixed names shared by the symbol code: the DWG search pattern and extension, and the metadata
 * and preview file names stored in each cache folder.
 */
using System.ComponentModel;

namespace Galmeria.GraphicSymbol
{
    [Localizable(false)]
    public static class GraphicSymbolConstants
    {
        public static string DwgPattern => "*.dwg";
        public static string DwgExtension => ".dwg";

        public static string MetaDataFileName => "MetaData.json";
        public static string PreviewFileName => "Preview.bmp";
    }
}
