/*
 * Wraps a Revit UV parameter pair so it can pass through platform code as an IUvPoint; a null UV
 * is rejected on construction.
 */
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class UvPoint : IUvPoint
    {
        public Autodesk.Revit.DB.UV RevitPoint { get; }
        
        public UvPoint(Autodesk.Revit.DB.UV revitPoint)
        {
            Guard.ThrowIf.Argument.IsNull(revitPoint, nameof(revitPoint));
            RevitPoint = revitPoint;
        }
    }
}
