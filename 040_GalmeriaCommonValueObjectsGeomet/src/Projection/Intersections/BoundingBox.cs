/*
 * Describes an axis-aligned 2D rectangle around a set of projected edges; FromEdges scans each
 * edge's start and end points and keeps the smallest and largest X and Y it sees.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

readonly struct BoundingBox
{
  public readonly Single MinX;
  public readonly Single MinY;
  public readonly Single MaxX;
  public readonly Single MaxY;

  public Boolean IsValid => MinX <= MaxX && MinY <= MaxY;

  internal BoundingBox(Single minX, Single minY, Single maxX, Single maxY)
  {
    MinX = minX;
    MinY = minY;
    MaxX = maxX;
    MaxY = maxY;
  }

  public static BoundingBox FromEdges(ReadOnlyList<ProjectedEdge> edges)
  {
    // An empty list gives an inverted box with min above max, which IsValid reports as false;
    // Single.MinValue is the most negative float, not the smallest positive one.
    if(edges.Count == 0) return new(Single.MaxValue, Single.MaxValue, Single.MinValue, Single.MinValue);

    var minX = Single.MaxValue;
    var minY = Single.MaxValue;
    var maxX = Single.MinValue;
    var maxY = Single.MinValue;

    foreach(var edge in edges)
    {
      minX = MathF.Min(minX, MathF.Min(edge.Start.X, edge.End.X));
      minY = MathF.Min(minY, MathF.Min(edge.Start.Y, edge.End.Y));
      maxX = MathF.Max(maxX, MathF.Max(edge.Start.X, edge.End.X));
      maxY = MathF.Max(maxY, MathF.Max(edge.Start.Y, edge.End.Y));
    }

    return new(minX, minY, maxX, maxY);
  }

  public override String ToString() { return $"[{MinX};{MinY} - {MaxX};{MaxY}]"; }
}
