/*
 * Wraps a Revit UV parameter point behind the platform IUvPoint interface and exposes the Revit
 * value unchanged.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class UvPoint : IUvPoint
    {
        public UvPoint(UV revitPoint)
        {
            Guard.ThrowIf.Argument.IsNull(revitPoint, nameof(revitPoint));
            RevitPoint = revitPoint;
        }

        public Autodesk.Revit.DB.UV RevitPoint { get; }
    }
}
