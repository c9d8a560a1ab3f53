/*
 * Adapts a Revit intersection result to platform value types. Each property reads the Revit result
 * again and builds a new value on every access.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;
using Argument = Guard.ThrowIf.Argument;
using RevitIntersectionResult = Autodesk.Revit.DB.IntersectionResult;

namespace Galmeria.RPlatform.Realization.Geometry
{
    /// <summary>
    ///     Прокси для Autodesk.Revit.DB.IntersectionResult
    /// </summary>
    public sealed class IntersectionResult : IIntersectionResult
    {
        private readonly RevitIntersectionResult _revitIntersection;
        /// <summary>
        ///     Конструктор прокси
        /// </summary>
        /// <param name="revitIntersection">Прокси для Autodesk.Revit.DB.IntersectionResult</param>
        public IntersectionResult(RevitIntersectionResult revitIntersection)
        {
            Argument.IsNull(revitIntersection, nameof(revitIntersection));
            _revitIntersection = revitIntersection;
        }

        /// <summary>
        /// Revit reports the distance in feet, its internal unit, so the value is wrapped with
        /// Distance.FromFt.
        /// </summary>
        public Distance Distance => Distance.FromFt(_revitIntersection.Distance);

        public IUvPoint UvPoint => new UvPoint(_revitIntersection.UVPoint);

        /// <summary>
        /// The model-space point comes back as a Point3D; the surface UV coordinates are available
        /// separately through UvPoint.
        /// </summary>
        public Point3D Position => _revitIntersection.XYZPoint.ToPoint3D();
    }
}
