using System;
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

/// <summary>
/// Provides an immutable structure that represents an edge projected into 2D space.
/// </summary>
/// <remarks>This readonly struct encapsulates the endpoints of a projected line segment, orders them by ascending Y
/// coordinate, and keeps a reference to the original 3D edge. The struct provides precomputed line and bounding box
/// keys for efficient spatial queries. Equality is based on the endpoints only.</remarks>
internal readonly struct ProjectedEdge : IEquatable<ProjectedEdge>
{
    public Vector2 Start { get; }
    public Vector2 End { get; }
    public OriginalEdge OriginalEdge { get; }
    public bool Reverted { get; }
    public ProjectedEdge(Vector2 start, Vector2 end, OriginalEdge originalEdge)
    {
        OriginalEdge = originalEdge;

        // Orders the endpoints so Start has the lower Y. Equal Y also swaps, so a horizontal edge
        // is always marked Reverted. For example, (0,2) and (1,1) give Start (1,1), End (0,2),
        // Reverted true.
        if (start.Y < end.Y)
        {
            Start = start;
            End = end;
            Reverted = false;
        }
        else
        {
            Start = end;
            End = start;
            Reverted = true;
        }

        // Built from the ordered endpoints, so the dy part of the key is never negative.
        LineKey = GetLineKey(Start, End);

        var minX = MathF.Min(Start.X, End.X);
        var minY = MathF.Min(Start.Y, End.Y);
        var maxX = MathF.Max(Start.X, End.X);
        var maxY = MathF.Max(Start.Y, End.Y);

        BoundingBox = new BoundingBox(minX, minY, maxX, maxY);
    }
    internal LineKey LineKey { get; }

    internal BoundingBox BoundingBox { get; }

    private static LineKey GetLineKey(Vector2 a, Vector2 b)
    {
        var deltaX = b.X - a.X;
        var deltaY = b.Y - a.Y;
        var lineLength = MathF.Sqrt((deltaX * deltaX) + (deltaY * deltaY));

        // Avoids dividing by zero for a degenerate edge; the direction then quantizes to about (0,
        // 0).
        if (lineLength < 1e-07f)
        {
            lineLength = 1f;
        }

        var normalizedDx = deltaX / lineLength;
        var normalizedDy = deltaY / lineLength;

        // Uses steps of 1e-7, so unit components in [-1, 1] give at most ±10,000,000. For example,
        // (0,0)-(0,2) gives the key (0, 10000000, 0).
        var quantizedDx = (int)MathF.Round(normalizedDx / 1e-07f);
        var quantizedDy = (int)MathF.Round(normalizedDy / 1e-07f);

        var normalX = -normalizedDy;
        var normalY = normalizedDx;

        var constant = -(normalX * a.X + normalY * a.Y); // c = -(n • p₁)
        var quantizedC = (long)MathF.Round(constant / 1e-07f);

        return new LineKey(quantizedDx, quantizedDy, quantizedC);
    }

    public override int GetHashCode() => HashCode.Combine(Start, End);
    public static bool operator ==(ProjectedEdge? left, ProjectedEdge? right) => Equals(left, right);
    public static bool operator !=(ProjectedEdge? left, ProjectedEdge? right) => !Equals(left, right);

    public override string ToString()
    {
        var startCoords = $"({Start.X:F6}, {Start.Y:F6})";
        var endCoords = $"({End.X:F6}, {End.Y:F6})";
        var originalEdgeInfo = $"OriginalEdge={OriginalEdge}";

        return $"ProjectedEdge: Start={startCoords}, End={endCoords}, {originalEdgeInfo}, Reverted={Reverted}";
    }

    /// <summary>
    /// OriginalEdge and Reverted are ignored, which matches GetHashCode.
    /// </summary>
    public bool Equals(ProjectedEdge other) => Start.Equals(other.Start) && End.Equals(other.End);

    public override bool Equals(object? obj) => obj is ProjectedEdge other && Equals(other);
}
