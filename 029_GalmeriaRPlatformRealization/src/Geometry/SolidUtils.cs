/*
 * Produces a transformed copy of a solid through Revit's SolidUtils and wraps it as a new Solid.
 */
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Guard;

namespace Galmeria.RPlatform.Realization.Geometry
{
	public sealed class SolidUtils : ISolidUtils
	{
        public ISolid CreateTransformed(ISolid solid, ITransform transform)
        {
            Guard.ThrowIf.Argument.IsNull(solid, nameof(solid));
            Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

            // Both arguments must be this layer's Solid and Transform wrappers, or the casts
            // throw.
            return new Solid(Autodesk.Revit.DB.SolidUtils.CreateTransformed(((Solid) solid).RevitSolid, ((Transform) transform).RevitTransform));
        }
    }
}
