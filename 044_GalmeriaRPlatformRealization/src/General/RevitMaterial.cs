/*
 * Wraps a Revit material to read its color and to read or write its transparency, writing changes
 * straight into the held Material.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitMaterial : RevitElement, IRevitMaterial
    {
        public RevitMaterial(Material material) : base(material)
        {
            Guard.ThrowIf.Argument.IsNull(material, nameof(material));

            Material = material;
        }


        internal Material Material { get; }


        public IRevitColor Color
        {
            get { return new RevitColor(Material.Color); }
        }


        public int Transparency
        {
            get { return Material.Transparency; }

            set { Material.Transparency = value; }
        }


        public void SetColor(byte red, byte green, byte blue)
        {
            // Replaces the whole color with a new Revit Color rather than editing single channels;
            // Color reads build a fresh wrapper each time.
            Material.Color = new Color(red, green, blue);
        }
    }
}
