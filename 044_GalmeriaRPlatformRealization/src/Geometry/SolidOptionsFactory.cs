/*
 * Builds Revit solid options from a material id and a graphics style id, both converted to Revit
 * ids, and returns them wrapped.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class SolidOptionsFactory : ISolidOptionsFactory
    {
        public ISolidOptions Create(RevitElementId materialId, RevitElementId graphicsStyleId)
        {
            Guard.ThrowIf.Argument.IsNull(materialId, nameof(materialId));
            Guard.ThrowIf.Argument.IsNull(graphicsStyleId, nameof(graphicsStyleId));

            // The material id comes first and the graphics style id second, matching the argument
            // order of Revit's SolidOptions constructor.
            var options = new global::Autodesk.Revit.DB.SolidOptions(materialId.ToRevitId(), graphicsStyleId.ToRevitId());

            return new SolidOptions(options);
        }
    }
}
