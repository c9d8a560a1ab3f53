/*
 * Defines a location variant for elements located at a point, exposing the position and the
 * rotation angle.
 */
using Galmeria.Geometry.Objects;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitLocationPoint : IRevitLocation {
        Angle Rotation { get; }
        Position3D Position { get; }
    }
}
