/*
 * Produces a transformed copy of a solid through Revit's SolidUtils and wraps it as a new Solid.
 */
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class SolidUtils : ISolidUtils
    {
        public ISolid CreateTransformed(ISolid solid, ITransform transform)
        {
            Guard.ThrowIf.Argument.IsNull(solid, nameof(solid));
            Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

            var revitSolid = ((Solid) solid).RevitSolid;
            var revitTransform = ((Transform) transform).RevitTransform;
            // The input solid stays unchanged; both arguments must be the realization's own Solid
            // and Transform types, or the casts above throw.
            var transformedRevitSolid = global::Autodesk.Revit.DB.SolidUtils.CreateTransformed(revitSolid, revitTransform);

            return new Solid(transformedRevitSolid);
        }
    }
}
