/*
 * Defines an element location that can be moved by a vector or rotated about a line axis by an
 * Angle.
 */
using Galmeria.Geometry.Objects;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.ValueObjects.Common;

namespace Galmeria.RBim.RPlatform.General {
    
    public interface IRevitLocation {
        void Move(Vector3D vector);
        void Rotate(ILine line, Angle angle);
    }
}
