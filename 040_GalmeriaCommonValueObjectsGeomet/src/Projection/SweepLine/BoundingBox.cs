/*
 * Holds an axis-aligned rectangle of floats around projected edges, built from one edge or by
 * folding every edge's endpoints into running minima and maxima. Union merges two boxes, while
 * Intersects and IntersectionArea measure overlap on closed bounds.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

using System;
using System.Linq;
using System.Runtime.CompilerServices;

using Galmeria.Collections.WriteProtected.ReadOnly.List;

internal readonly struct BoundingBox
(
	float minX,
	float minY,
	float maxX,
	float maxY
)
{
	public readonly float MinX = minX;
	public readonly float MinY = minY;
	public readonly float MaxX = maxX;
	public readonly float MaxY = maxY;

	public bool IsValid => MinX <= MaxX && MinY <= MaxY;

	public static BoundingBox FromEdge(ProjectedEdge e)
	{
		var minX = MathF.Min(e.Start.X, e.End.X);
		var minY = MathF.Min(e.Start.Y, e.End.Y);
		var maxX = MathF.Max(e.Start.X, e.End.X);
		var maxY = MathF.Max(e.Start.Y, e.End.Y);

		return new BoundingBox(minX, minY, maxX, maxY);
	}

	public static BoundingBox FromEdges(ReadOnlyList<ProjectedEdge> edges)
	{
		// An empty list gives an inverted box: IsValid is false, and Union with any box returns
		// that other box unchanged.
		if (edges.Count is 0)
			return new BoundingBox(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);

		var minX = float.MaxValue;
		var minY = float.MaxValue;
		var maxX = float.MinValue;
		var maxY = float.MinValue;

		foreach (var e in edges)
		{
			minX = MathF.Min(minX, MathF.Min(e.Start.X, e.End.X));
			minY = MathF.Min(minY, MathF.Min(e.Start.Y, e.End.Y));
			maxX = MathF.Max(maxX, MathF.Max(e.Start.X, e.End.X));
			maxY = MathF.Max(maxY, MathF.Max(e.Start.Y, e.End.Y));
		}

		return new BoundingBox(minX, minY, maxX, maxY);
	}

	public BoundingBox Union(BoundingBox other) => new
	(
		MathF.Min(MinX, other.MinX),
		MathF.Min(MinY, other.MinY),
		MathF.Max(MaxX, other.MaxX),
		MathF.Max(MaxY, other.MaxY)
	);

	public float Area => (MaxX - MinX) * (MaxY - MinY);

	/// <summary>
	/// Comparisons are inclusive, so boxes that only share an edge or corner intersect and yield an
	/// IntersectionArea of 0.
	/// </summary>
	public bool Intersects(BoundingBox other) => MaxX >= other.MinX && MinX <= other.MaxX && MaxY >= other.MinY && MinY <= other.MaxY;

	public float IntersectionArea(BoundingBox other)
	{
		if (!Intersects(other))
			return 0f;

		var left = MathF.Max(MinX, other.MinX);
		var bottom = MathF.Max(MinY, other.MinY);
		var right = MathF.Min(MaxX, other.MaxX);
		var top = MathF.Min(MaxY, other.MaxY);

		// Example: [0;0 - 2;2] with [1;1 - 3;3] gives left 1, bottom 1, right 2, top 2, so an area
		// of 1.
		return (right - left) * (top - bottom);
	}

	public override string ToString() => $"[{MinX};{MinY} - {MaxX};{MaxY}]";
}
