/*
 * Holds an ordered vertex list with its bounding box and a closed flag. It can also be simplified
 * by dropping repeated and codirectional middle vertices, or projected onto a plane and then
 * simplified.
 */
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects.Polyline;

[PublicAPI]
public sealed class Polyline3D
{
	public Polyline3D(IReadOnlyList<Point3D> vertices)
	{
		Guard.ThrowIf.Argument.IsNull(vertices, nameof(vertices));

		Vertices = new List<Point3D>(vertices);
		BoundingBox = new BoundingBox3D(vertices.Select(vertex => vertex.ToPosition()).ToList());
		// A polyline is closed when it has at least two vertices and its first and last vertices
		// are equal within 1e-05.
		IsClosed = Vertices.Count >= 2 && Vertices.First().Equals(Vertices.Last(), 1e-05);
	}

	public bool IsClosed { get; }

	public BoundingBox3D BoundingBox { get; }

	public IReadOnlyList<Point3D> Vertices { get; }

	[Pure]
	public Polyline3D GetNormalized()
	{
		var withoutEqualAdjastentPoints = RemoveEqualNeighborPoints(Vertices);

		// With two or fewer distinct vertices there are no middle vertices to drop.
		if (withoutEqualAdjastentPoints.Count <= 2)
		{
			return new Polyline3D(withoutEqualAdjastentPoints);
		}

		var normalizedVertices = new List<Point3D>();
		var startPoint         = withoutEqualAdjastentPoints[0];
		var midPoint           = withoutEqualAdjastentPoints[1];
		var prevVector         = midPoint - startPoint;
		normalizedVertices.Add(startPoint);

		for (var i = 2; i < withoutEqualAdjastentPoints.Count; i++)
		{
			var endPoint = withoutEqualAdjastentPoints[i];
			var curVector = endPoint - midPoint;

			// A middle vertex is kept only where the direction changes.
			// (0,0,0),(1,0,0),(2,0,0),(2,1,0) becomes (0,0,0),(2,0,0),(2,1,0) when the two x-steps
			// are codirectional.
			if (!prevVector.IsCodirectional(curVector))
			{
				normalizedVertices.Add(midPoint);
			}

			midPoint     = endPoint;
			prevVector = curVector;
		}

		// The last vertex is always kept.
		normalizedVertices.Add(midPoint);

		return new Polyline3D(normalizedVertices);
	}

	private static IReadOnlyList<Point3D> RemoveEqualNeighborPoints(IReadOnlyList<Point3D> origPoints)
	{
		// An empty vertex list makes origPoints[0] throw.
		var retPoints = new List<Point3D>
		{
			origPoints[0]
		};

		for (var i = 1; i < origPoints.Count; i++)
		{
			if (!origPoints[i].Equals(origPoints[i - 1]))
			{
				retPoints.Add(origPoints[i]);
			}
		}

		return retPoints;
	}

	[Pure]
	public Polyline3D GetProjectionToPlane(Plane3D plane)
	{
		Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));

		var point3DToPlane = new Point3DToPlaneProjection(plane);
		var projectedPoints = Vertices.Select(v => point3DToPlane.GetProjectionInPlane(v)).ToList();

		var polyline = new Polyline3D(projectedPoints);
		// Projection can make neighboring vertices coincide or line up, so the result is
		// normalized again.
		return polyline.GetNormalized();
	}
}
