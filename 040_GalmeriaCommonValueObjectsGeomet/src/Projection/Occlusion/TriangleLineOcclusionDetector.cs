using Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

using System.Collections.Concurrent;
using System.Numerics;
using System;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

internal sealed class TriangleLineOcclusionDetector : ITriangleLineOcclusionDetector {
	/// <summary>
	/// Index cell size 0.1 in scene units; SetScene must run before any occlusion test.
	/// </summary>
	private readonly UniformGrid2D _spatialIndex = new( 0.1f );

	public void TestOcclusion<TContext>( Intersections.Intersections intersections, Vector3 viewDirection, Action<TContext, Segment> visibleHandle, TContext ctx, CancellationToken cancellationToken = default ) {
		if ( intersections.Count == 0 )
			return;
		// Range partitioning hands each worker a contiguous batch of intersection indices.
		var partitioner = Partitioner.Create( 0, intersections.Count );
		// visibleHandle is called concurrently from several threads, so it and ctx must tolerate
		// parallel use; output order is not fixed.
		Parallel.ForEach( partitioner, batch => {
			for ( var segmentIndex = batch.Item1; segmentIndex < batch.Item2; segmentIndex++ )
				// The edge is partitioned only by the intersections on the same line
				foreach ( var segment in SegmentSplitter.SplitEdgesAtIntersectionsAsEnumerable( intersections[segmentIndex], cancellationToken ) )
					// Only segments that are not occluded are reported
					if ( !TestOcclusion( segment, viewDirection, cancellationToken ) )
						visibleHandle( ctx, segment );
		} );
	}

	public void SetScene( Scene scene ) => _spatialIndex.Build( scene );

	/// <summary>
	/// Returns true when some indexed triangle lies above the segment along viewDirection from its
	/// midpoint.
	/// </summary>
	public bool TestOcclusion( in Segment segment, Vector3 viewDirection, CancellationToken cancellationToken = default ) {
		// Only a hit with Z above the segment's highest endpoint counts as occluding.
		var segmentMaxZ = Math.Max( segment.Start.Z, segment.End.Z );
		var segmentCenter = Vector3.Lerp( segment.Start, segment.End, 0.5f );
		// Static lambda with a tuple context avoids capturing and allocating per segment.
		return _spatialIndex.TraverseRayIntersectionsSoA( segmentCenter, static ( SoATriangles potentialTriangles, (Vector3 direction, CancellationToken cancellationToken, float maxZ, Segment segment) ctx ) => {
			var (segment, direction, maxZ, token) = ( ctx.segment, ctx.direction, ctx.maxZ, ctx.cancellationToken );
			return CheckTriangles( potentialTriangles, direction, segment, maxZ, token );
		}, ( viewDirection, cancellationToken, segmentMaxZ, segment ) );
	}

	private static bool CheckTriangles(
		SoATriangles potentialTriangles,
		Vector3 viewDirection,
		Segment segment,
		float maxZ,
		CancellationToken cancellationToken ) {
		var width = SoATriangles.SimdWidth;
		var triangleCount = potentialTriangles.Count;
		var paddedCount = potentialTriangles.PaddedCount;

		// Empty candidate set cannot occlude.
		if ( triangleCount == 0 )
			return false;

		var segmentStart = segment.Start;
		var segmentEnd = segment.End;
		var segmentCenter = Vector3.Lerp( segment.Start, segment.End, 0.5f );

		var origX = new Vector<float>( segmentCenter.X );
		var origY = new Vector<float>( segmentCenter.Y );
		var origZ = new Vector<float>( segmentCenter.Z );
		var dirX = new Vector<float>( viewDirection.X );
		var dirY = new Vector<float>( viewDirection.Y );
		var dirZ = new Vector<float>( viewDirection.Z );

		// Same tolerance serves the determinant, the minimum ray distance and the XY vertex match.
		var eps = new Vector<float>( 1E-7f );
		var one = Vector<float>.One;
		var zero = Vector<float>.Zero;

		// Loop over padded length: multiple of vector size (e.g. 8),
		// so all SIMD loads are safe
		for ( var triangleIndex = 0; triangleIndex < paddedCount; triangleIndex += width ) {

			// Checked once per vector block, so cancellation is noticed within one block.
			cancellationToken.ThrowIfCancellationRequested();

			// Safe because PaddedCount is a multiple of width; padding lanes read zeros.
			var v0x = new Vector<float>( potentialTriangles.V1X.Slice( triangleIndex, width ) );
			var v0y = new Vector<float>( potentialTriangles.V1Y.Slice( triangleIndex, width ) );
			var v0z = new Vector<float>( potentialTriangles.V1Z.Slice( triangleIndex, width ) );
			var v1x = new Vector<float>( potentialTriangles.V2X.Slice( triangleIndex, width ) );
			var v1y = new Vector<float>( potentialTriangles.V2Y.Slice( triangleIndex, width ) );
			var v1z = new Vector<float>( potentialTriangles.V2Z.Slice( triangleIndex, width ) );
			var v2x = new Vector<float>( potentialTriangles.V3X.Slice( triangleIndex, width ) );
			var v2y = new Vector<float>( potentialTriangles.V3Y.Slice( triangleIndex, width ) );
			var v2z = new Vector<float>( potentialTriangles.V3Z.Slice( triangleIndex, width ) );

			// Vectorized Möller–Trumbore_ray–triangle_intersection
			// https://en.wikipedia.org/wiki/M%C3%B6ller%E2%80%93Trumbore_intersection_algorithm
			var edge1X = v1x - v0x;
			var edge1Y = v1y - v0y;
			var edge1Z = v1z - v0z;

			var edge2X = v2x - v0x;
			var edge2Y = v2y - v0y;
			var edge2Z = v2z - v0z;

			var pvecX = (dirY * edge2Z) - (dirZ * edge2Y);
			var pvecY = (dirZ * edge2X) - (dirX * edge2Z);
			var pvecZ = (dirX * edge2Y) - (dirY * edge2X);

			// det is the dot product of edge1 and pvec
			var det = (edge1X * pvecX) + (edge1Y * pvecY) + (edge1Z * pvecZ);

			// Near-zero det gives huge or infinite values here; those lanes are dropped by
			// detGreaterThanEps below.
			var invDet = one / det;

			var tvecX = origX - v0x;
			var tvecY = origY - v0y;
			var tvecZ = origZ - v0z;

			// u calculation with dot product
			var u = invDet * ((tvecX * pvecX) + (tvecY * pvecY) + (tvecZ * pvecZ));

			var qvecX = (tvecY * edge1Z) - (tvecZ * edge1Y);
			var qvecY = (tvecZ * edge1X) - (tvecX * edge1Z);
			var qvecZ = (tvecX * edge1Y) - (tvecY * edge1X);

			// v calculation with dot product
			var v = invDet * ((dirX * qvecX) + (dirY * qvecY) + (dirZ * qvecZ));

			// t Calculations
			var t = invDet * ((edge2X * qvecX) + (edge2Y * qvecY) + (edge2Z * qvecZ));

			// Rejects rays parallel to the triangle plane and degenerate triangles; zero padding
			// triangles have det 0 and fail here too.
			var detGreaterThanEps = Vector.GreaterThan( Vector.Abs( det ), eps );

			var uInRange = Vector.GreaterThanOrEqual( u, zero ) & Vector.LessThanOrEqual( u, one );
			var uvSum = u + v;
			var vInRange = Vector.GreaterThanOrEqual( v, zero ) & Vector.LessThanOrEqual( uvSum, one );

			// Requiring t at least eps ignores hits behind the origin or at the midpoint itself.
			var tGreaterOrEqualEps = Vector.GreaterThanOrEqual( t, eps );

			// Each lane is all bits set when hit, zero otherwise.
			var pointOnTriangle = detGreaterThanEps & uInRange & vInRange & tGreaterOrEqualEps;

			// True if at least one lane hit its triangle
			if ( Vector.Dot( pointOnTriangle, pointOnTriangle ) > 0 ) {
				var segmentStartX = new Vector<float>( segmentStart.X );
				var segmentStartY = new Vector<float>( segmentStart.Y );
				var segmentEndX = new Vector<float>( segmentEnd.X );
				var segmentEndY = new Vector<float>( segmentEnd.Y );

				// Does the segment start coincide (in XY, with precision of eps) with a triangle vertex?
				var startOnV0 = Vector.LessThan( Vector.Abs( segmentStartX - v0x ), eps ) & Vector.LessThan( Vector.Abs( segmentStartY - v0y ), eps );
				var startOnV1 = Vector.LessThan( Vector.Abs( segmentStartX - v1x ), eps ) & Vector.LessThan( Vector.Abs( segmentStartY - v1y ), eps );
				var startOnV2 = Vector.LessThan( Vector.Abs( segmentStartX - v2x ), eps ) & Vector.LessThan( Vector.Abs( segmentStartY - v2y ), eps );

				var startOnVertex = startOnV0 | startOnV1 | startOnV2;

				// Does the segment end coincide (in XY, with precision of eps) with a triangle vertex?
				var endOnV0 = Vector.LessThan( Vector.Abs( segmentEndX - v0x ), eps ) & Vector.LessThan( Vector.Abs( segmentEndY - v0y ), eps );
				var endOnV1 = Vector.LessThan( Vector.Abs( segmentEndX - v1x ), eps ) & Vector.LessThan( Vector.Abs( segmentEndY - v1y ), eps );
				var endOnV2 = Vector.LessThan( Vector.Abs( segmentEndX - v2x ), eps ) & Vector.LessThan( Vector.Abs( segmentEndY - v2y ), eps );

				var endOnVertex = endOnV0 | endOnV1 | endOnV2;

				// Triangles sharing a vertex with the segment do not occlude it
				var passedTest = startOnVertex | endOnVertex;

				// Process all lanes to find matching Z values
				for ( var j = 0; j < width; j++ ) {
					// Only real (non-padding) triangles that were hit
					if ( triangleIndex + j < triangleCount && pointOnTriangle[j] != 0 ) {
						// Z of the hit point on the ray
						var z = origZ[j] + ( dirZ[j] * t[j] );
						// The first qualifying lane stops the search; a hit on a vertex-sharing
						// triangle or at or below maxZ does not occlude.
						if ( passedTest[j] == 0 && z > maxZ )
							// Point is in front, thus, segment is occluded
							return true;
					}
				}
			}
		}
		// No occluder among these candidates.
		return false;
	}
}
