/*
 * Exposes a host Color through IRevitColor, reading each red, green and blue channel from the
 * wrapped color on every access.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Wraps a host color.
    /// </summary>
    internal sealed class RevitColor : IRevitColor
    {
        public RevitColor(Color color)
        {
            // Null is rejected up front, so the channel getters below never dereference a null
            // color.
            Guard.ThrowIf.Argument.IsNull(color, nameof(color));

            Color = color;
        }

        public Color Color { get; }
        public byte Red => Color.Red;
        public byte Green => Color.Green;
        public byte Blue => Color.Blue;
    }
}
