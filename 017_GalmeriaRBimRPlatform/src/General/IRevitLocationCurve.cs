/*
 * Defines a location variant for elements located by a curve, and exposes that curve.
 */
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;

namespace Galmeria.RBim.RPlatform.General {
    public interface IRevitLocationCurve : IRevitLocation {
        ICurve Curve { get; }
    }
}
