/*
 * Adds read access to the curve of a Revit location curve, on top of the move and rotate support
 * in RevitLocation, which holds the same object.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Curve = Galmeria.RPlatform.Realization.Geometry.Curve;

namespace Galmeria.RPlatform.Realization.General
{
    internal sealed class RevitLocationCurve : RevitLocation, IRevitLocationCurve
    {
        private readonly LocationCurve _revitLocationCurve;


        public RevitLocationCurve(LocationCurve revitLocationCurve) : base(revitLocationCurve)
        {
            Guard.ThrowIf.Argument.IsNull(revitLocationCurve, nameof(revitLocationCurve));

            _revitLocationCurve = revitLocationCurve;
        }


        public ICurve Curve
        {
            get
            {
                // A new wrapper is built on each read, so it reflects the curve Revit holds at
                // that moment.
                return new Curve(_revitLocationCurve.Curve);
            }
        }
    }
}
