using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;
using Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;
using Galmeria.Extensions;
using Galmeria.StructLinq;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;

/// <summary>
///     Service responsible for performing hidden line removal.
/// </summary>
[PublicAPI]
public sealed class HiddenLineRemovalService
{
    /// <summary>
    ///     Applies HLR to a scene and a projection direction.
    ///     The result is given in screen coordinates (X/Y).
    /// </summary>
    public ProjectionResult Project(Scene scene, System.Numerics.Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(scene);
        Guard.ThrowIf.Argument.IsNull(viewDirection);

        // The remover is built fresh on every call, so each projection gets its own finder and
        // detector.
        var hlr = new HiddenLineRemover(
            new ParallelIntersectionFinder(),
            new TriangleLineOcclusionDetector());

        var res = hlr.Project(scene, viewDirection, cancellationToken);

        return res;
    }

}

internal sealed class HiddenLineRemover
{
    private readonly IIntersectionFinder _intersectionFinder;

    private readonly ITriangleLineOcclusionDetector _occlusionDetector;

    public HiddenLineRemover(IIntersectionFinder intersectionFinder, ITriangleLineOcclusionDetector occlusionDetector)
    {
        Guard.ThrowIf.Argument.IsNull(intersectionFinder);
        Guard.ThrowIf.Argument.IsNull(occlusionDetector);

        _intersectionFinder = intersectionFinder;
        _occlusionDetector = occlusionDetector;
    }

    /// <summary>
    /// Points closer than 1e-7 on both axes count as equal; this is far below any usable drawing
    /// scale, so only truly collapsed edges are dropped.
    /// </summary>
    private static bool IsPointEqual(System.Numerics.Vector2 a, System.Numerics.Vector2 b)
    {
        const float eps = 1e-7f;

        return Math.Abs(a.X - b.X) < eps && Math.Abs(a.Y - b.Y) < eps;
    }

    /// <summary>
    ///     Projects the significant edges of all meshes of the scene onto the view plane
    ///     and keeps the visible segments.
    /// </summary>
    public ProjectionResult Project(Scene scene, System.Numerics.Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        List<ProjectedEdge> projected = new List<ProjectedEdge>();

        foreach (Mesh mesh in scene.Meshes)
        {
            cancellationToken.ThrowIfCancellationRequested();

            Mesh.SignificantEdgesEnumerable edgeEnumerable = mesh.GetSignificantEdges(viewDirection, cancellationToken);

            // The helper up axis switches to Z when the view is nearly vertical (|Y| >= 0.9),
            // because a cross product with an almost parallel UnitY would be close to zero and
            // normalizing it would blow up.
            System.Numerics.Vector3 tempUp = Math.Abs(viewDirection.Y) < 0.9f
                ? System.Numerics.Vector3.UnitY
                : System.Numerics.Vector3.UnitZ;
            System.Numerics.Vector3 viewRight = System.Numerics.Vector3.Normalize(System.Numerics.Vector3.Cross(tempUp, viewDirection));
            // Recomputed so that up is perpendicular to both the view and right axes; the view
            // direction is normalized here, so up is unit length whatever its length.
            tempUp = System.Numerics.Vector3.Cross(System.Numerics.Vector3.Normalize(viewDirection), viewRight);

            foreach (OriginalEdge e in edgeEnumerable)
            {
                cancellationToken.ThrowIfCancellationRequested();

                System.Numerics.Vector3 viewStart = e.Start;
                System.Numerics.Vector3 viewEnd = e.End;

                // Screen X is the component along viewRight and screen Y the component along the
                // corrected up axis; depth along the view is discarded.
                System.Numerics.Vector2 p0 = new System.Numerics.Vector2(System.Numerics.Vector3.Dot(viewStart, viewRight), System.Numerics.Vector3.Dot(viewStart, tempUp));
                System.Numerics.Vector2 p1 = new System.Numerics.Vector2(System.Numerics.Vector3.Dot(viewEnd, viewRight), System.Numerics.Vector3.Dot(viewEnd, tempUp));

                // skip degenerate zero-length edges
                if (IsPointEqual(p0, p1))
                {
                    continue;
                }

                projected.Add(new ProjectedEdge(p0, p1, e));
            }
        }

        // One last check before the intersection search and occlusion test, which are the
        // expensive part.
        cancellationToken.ThrowIfCancellationRequested();
        Console.WriteLine($"Total projected edges: {projected.Count}");
        Intersections.Intersections intersections = _intersectionFinder.FindIntersectionsEnumerable(projected, cancellationToken);

        // The scene is set before either branch, including the fast path, which never queries the
        // detector.
        _occlusionDetector.SetScene(scene);

        ConcurrentBag<Segment> finalSegments = new ConcurrentBag<Segment>();

        // When no projected edges cross, nothing can be split, so every edge is emitted whole with
        // Z = 0.
        if (intersections.IsEmpty())
        {
            // Fast path: no intersections - add all projected edges as visible segments.
            var all = projected
                .Select(e => new Segment(new System.Numerics.Vector3(e.Start.X, e.Start.Y, 0), new System.Numerics.Vector3(e.End.X, e.End.Y, 0), e.OriginalEdge.MeshId));

            foreach (var seg in all)
            {
                finalSegments.Add(seg);
            }
        }
        else
        {
            _occlusionDetector.TestOcclusion(
              intersections, viewDirection,
              // writer: add a segment (thread-safe implementation - ConcurrentBag.Add)
              (ctx, seg) => ctx.Add(seg),
              finalSegments,
              cancellationToken);
        }

        // A ConcurrentBag has no ordering, so the order of the returned segments is not stable
        // between runs.
        return new ProjectionResult(finalSegments.ToList());
    }
}
