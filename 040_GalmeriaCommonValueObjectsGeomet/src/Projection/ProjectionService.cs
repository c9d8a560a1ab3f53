/*
 * Finds the parts of a scene's silhouette edges that can be seen when looking along a view
 * direction. Project first collects silhouette edges from each mesh in parallel and hands them to
 * the sweep-line algorithm, which splits them where they intersect. It then loads the front-facing
 * triangles into the BVH accelerator and tests each split segment for occlusion against it,
 * keeping only the unoccluded ones. The BVH must be built before the occlusion pass. The shared
 * ParallelOptions carries the caller's token into all three parallel loops.
 */
using System.Collections.Concurrent;
using System.Numerics;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.ValueObjects.Geometry.Projection.Data;
using Galmeria.Common.ValueObjects.Geometry.Projection.Exceptions;
using Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;
using Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;

[PublicAPI]
public sealed class ProjectionService : IProjectionService
{
    private readonly ISweepLineAlgorithm _sweepLineAlgorithm;
    private readonly ITriangleLineOcclusionDetector _occlusionDetector;
    private readonly IBvhAccelerator _bvhAccelerator;
    private readonly ParallelOptions _parallelOptions;

    public ProjectionService(
        ISweepLineAlgorithm sweepLineAlgorithm,
        ITriangleLineOcclusionDetector occlusionDetector,
        IBvhAccelerator bvhAccelerator)
    {
        Guard.ThrowIf.Argument.IsNull(bvhAccelerator);
        Guard.ThrowIf.Argument.IsNull(sweepLineAlgorithm);
        Guard.ThrowIf.Argument.IsNull(occlusionDetector);

        _sweepLineAlgorithm = sweepLineAlgorithm;
        _occlusionDetector = occlusionDetector;
        _bvhAccelerator = bvhAccelerator;

        // Each parallel loop uses at most one worker per logical processor.
        _parallelOptions = new ParallelOptions
        {
            MaxDegreeOfParallelism = Environment.ProcessorCount,
        };
    }

    private ConstantList<HalfEdge> DetectSilhouettes(
        HalfEdgeMesh mesh,
        Vector3 viewDirection,
        CancellationToken cancellationToken)
    {
        var silhouettes = mesh.GetSignificantEdges(viewDirection, cancellationToken);
        return silhouettes;
    }

    public ProjectionResult Project(Scene scene, Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        // Each Parallel.ForEach below observes this token and throws OperationCanceledException
        // once cancellation is requested.
        _parallelOptions.CancellationToken = cancellationToken;

        // The concurrent bag lets mesh iterations add edges without locking, but edge order is not
        // kept.
        var silhouetteEdges = new ConcurrentBag<HalfEdge>();

        Parallel.ForEach(scene.Meshes, _parallelOptions, mesh =>
        {
            var meshSilhouettes = DetectSilhouettes(mesh, viewDirection, cancellationToken);
            foreach (var edge in meshSilhouettes)
            {
                silhouetteEdges.Add(edge);
            }
        });

        // Checked explicitly because the sweep-line call that follows is given no token.
        cancellationToken.ThrowIfCancellationRequested();

        var splitSegments = _sweepLineAlgorithm.FindIntersectionsAndSplitEdges(
            silhouetteEdges.ToList(),
            viewDirection);

        var allTriangles = new ConcurrentBag<Triangle3D>();

        Parallel.ForEach(scene.Meshes, _parallelOptions, mesh =>
        {
            foreach (var face in mesh.Faces)
            {
                // The vertices are the targets of three consecutive half-edges, so each face is
                // read as a triangle.
                var triangle = new Triangle3D(
                    face.HalfEdge.Target.Position,
                    face.HalfEdge.Next.Target.Position,
                    face.HalfEdge.Next.Next.Target.Position);

                var dotProduct = Vector3.Dot(triangle.Normal, viewDirection);

                // Example: normal (0,0,1) with view (0,0,1) gives 1 and the triangle is kept,
                // while a perpendicular or opposite face gives 0 or less and is dropped.
                if (dotProduct > 0)
                {
                    allTriangles.Add(triangle);
                }
            }
        });

        _bvhAccelerator.Build(allTriangles.ToList());

        var visibleSegments = new ConcurrentBag<VisibleSegment>();

        Parallel.ForEach(splitSegments, _parallelOptions, segment =>
        {
            // Split segments hold 2D endpoints with separate depths, so they are rebuilt in 3D for
            // the occlusion test.
            var segment3D = new LineSegment3D
            {
                Start = new Vector3(segment.Start.X, segment.Start.Y, segment.StartZ),
                End = new Vector3(segment.End.X, segment.End.Y, segment.EndZ),
            };

            var isOccluded = _occlusionDetector.TestOcclusionFast(
                segment3D,
                _bvhAccelerator,
                viewDirection,
                cancellationToken);

            if (!isOccluded)
            {
                visibleSegments.Add(segment);
            }
        });

        // Segment order follows the bag, not the input order.
        return new(visibleSegments.ToList(), viewDirection);
    }
}
