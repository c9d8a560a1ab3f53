/*
 * Wraps a Revit solid–curve intersection result, exposing its segment count and its segments as
 * library curves.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RPlatform.Realization.Geometry
{
    public sealed class SolidCurveIntersection : ISolidCurveIntersection
    {
        private readonly global::Autodesk.Revit.DB.SolidCurveIntersection _revitIntersection;

        public SolidCurveIntersection(global::Autodesk.Revit.DB.SolidCurveIntersection revitIntersection)
        {
            Guard.ThrowIf.Argument.IsNull(revitIntersection, nameof(revitIntersection));

            _revitIntersection = revitIntersection;
        }

        public int SegmentCount => _revitIntersection.SegmentCount;

        public IEnumerable<ICurve> Segments
        {
            get
            {
                // Enumeration is deferred: nothing runs until Segments is iterated, and each
                // iteration wraps the Revit curves in new Curve objects in the order Revit yields
                // them.
                foreach (global::Autodesk.Revit.DB.Curve curve in _revitIntersection)
                {
                    yield return new Curve(curve);
                }
            }
        }
    }
}
