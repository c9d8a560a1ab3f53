/*
 * Immutable description of one loaded graphic symbol: display name, hierarchy, path and an
 * optional preview bitmap, which the holder releases through Dispose.
 */
using Galmeria.CommonValueObjects;
using System.Drawing;

namespace Galmeria.GraphicSymbol
{
    public sealed class GraphicSymbolData
    {
        public GraphicSymbolData(string name,
                                  string hierarchy,
                                  string path,
                                  Bitmap bitmapImage)
        {
            Guard.ThrowIf.Argument.IsNull(path, nameof(path));
            Guard.ThrowIf.Argument.IsNull(hierarchy, nameof(hierarchy));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            Name = name;
            Hierarchy = hierarchy;
            Path = new GraphicSymbolPath(path);
            // The image is the only argument that is not null-checked; the Empty instance passes
            // null.
            Image = bitmapImage;
        }

        public string Name { get; }
        public string Hierarchy { get; }
        public GraphicSymbolPath Path { get; }
        public Bitmap? Image { get; }

        /// <summary>
        /// The in-memory cache calls this when it replaces or removes an entry, after which Image
        /// is no longer usable. On Empty it does nothing because Image is null.
        /// </summary>
        internal void Dispose()
        {
            Image?.Dispose();
        }

        public static GraphicSymbolData Empty { get; } = new(string.Empty,
                                                             string.Empty,
                                                             string.Empty,
                                                             null);
    }
}
