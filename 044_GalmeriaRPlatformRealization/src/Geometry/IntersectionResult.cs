/*
 * Presents a host intersection or projection result through the platform's value types, converting
 * the value again on each property read.
 */
using Autodesk.Revit.DB;
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class IntersectionResult:IIntersectionResult
    {
        private readonly Autodesk.Revit.DB.IntersectionResult _revitIntersection;

        public IntersectionResult(Autodesk.Revit.DB.IntersectionResult revitIntersection)
        {
            if (revitIntersection == null) throw new System.ArgumentNullException(nameof(revitIntersection));

            _revitIntersection=revitIntersection;
        }

        /// <summary>
        /// The host distance is read as feet, so a host value of 2.5 becomes a Distance of 2.5 ft.
        /// </summary>
        public Distance Distance =>  Distance.FromFt(_revitIntersection.Distance);

        /// <summary>
        /// A new UV wrapper is created on every read.
        /// </summary>
        public IUvPoint UvPoint => new UvPoint(_revitIntersection.UVPoint);

        public Point3D Position => _revitIntersection.XYZPoint.ToPoint3D();
    }
}
