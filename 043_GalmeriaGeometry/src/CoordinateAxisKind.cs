/*
 * Names the three coordinate axes: X, Y and Z.
 */
namespace Galmeria.Geometry;

public enum CoordinateAxisKind
{
    X,
    Y,
    Z
}
