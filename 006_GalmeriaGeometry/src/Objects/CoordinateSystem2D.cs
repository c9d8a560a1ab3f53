/*
 * Holds an origin position and two axis vectors for a 2D frame; the one-argument constructor uses
 * the standard X and Y axes.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.Geometry.Objects;

[PublicAPI]
public sealed class CoordinateSystem2D
{
    public CoordinateSystem2D(Position2D position, Vector2D x, Vector2D y)
    {
        Guard.ThrowIf.Argument.IsNull(position, nameof(position));

        // Only the position is null-checked; the axes are stored exactly as passed.
        Position = position;
        X = x;
        Y = y;
    }

    public CoordinateSystem2D(Position2D position)
    {
        Guard.ThrowIf.Argument.IsNull(position, nameof(position));

        Position = position;
        X = Vector2D.XAxis;
        Y = Vector2D.YAxis;
    }

    public Position2D Position { get; }

    public Vector2D X { get; }

    public Vector2D Y { get; }
}
