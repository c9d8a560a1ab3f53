/*
 * Keeps a list of polylines together with one bounding box that merges all of their bounding
 * boxes.
 */
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects.Polyline;

[PublicAPI]
public sealed class PolylinesProjection
{
	public PolylinesProjection(IReadOnlyList<Polyline3D> polylines)
	{
		Guard.ThrowIf.Argument.IsNull(polylines, nameof(polylines));

		// The caller's list reference is stored, not copied.
		Polylines = polylines;
		var boundingBox = new BoundingBox3D();

		foreach (var polyline3D in Polylines)
		{
			boundingBox = boundingBox.AddBoundingBox(polyline3D.BoundingBox);
		}

		BoundingBox = boundingBox;
	}

	public IReadOnlyList<Polyline3D> Polylines { get; }

	public BoundingBox3D BoundingBox { get; }
}
