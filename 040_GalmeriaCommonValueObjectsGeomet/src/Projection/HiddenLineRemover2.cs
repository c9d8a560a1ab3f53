/*
 * Turns a scene into 2D line segments for one view direction. Each mesh's significant edges are
 * projected orthographically onto a plane spanned by right and up vectors built from the view
 * direction, and edges that shrink to a point are dropped. The remaining edges go to the injected
 * intersection finder. Its output feeds the injected occlusion detector, which is first given the
 * same scene and direction through SetScene. The segments the detector reports are returned.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;
using Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;
using System.Collections.Concurrent;
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;

internal sealed class HiddenLineRemover2
{
    private readonly IIntersectionFinder _intersectionFinder;

    private readonly ITriangleLineOcclusionDetector _occlusionDetector;

    public HiddenLineRemover2(IIntersectionFinder intersectionFinder, ITriangleLineOcclusionDetector occlusionDetector)
    {
        Guard.ThrowIf.Argument.IsNull(intersectionFinder);
        Guard.ThrowIf.Argument.IsNull(occlusionDetector);

        _intersectionFinder = intersectionFinder;
        _occlusionDetector = occlusionDetector;
    }

    /// <summary>
    /// Absolute tolerance per axis: (0,0) and (5e-8,0) count as equal, while (0,0) and (2e-7,0) do
    /// not.
    /// </summary>
    private static bool IsPointEqual(Vector2 a, Vector2 b)
    {
        const float epsilon = 1e-7f;

        return Math.Abs(a.X - b.X) < epsilon && Math.Abs(a.Y - b.Y) < epsilon;
    }

    public ProjectionResult Project(Scene2 scene, Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        // --- 1) Проекция ---
        var projectedEdges = new List<ProjectedEdge>();

        foreach (var mesh in scene.Meshes)
        {
            cancellationToken.ThrowIfCancellationRequested();

            var sigEdges = mesh.GetSignificantEdges(viewDirection, cancellationToken);

            // Helper axis for the cross product: when the view is almost along Y, UnitY would be
            // nearly parallel to it and give a near-zero right vector. For view (0,-1,0), |Y| is
            // 1, so UnitZ is picked and right becomes (1,0,0).
            var worldUp = Math.Abs(viewDirection.Y) < 0.9f ? Vector3.UnitY : Vector3.UnitZ;
            var right = Vector3.Normalize(Vector3.Cross(worldUp, viewDirection));
            // The view direction is normalized here, so up is unit length whatever the
            // length of viewDirection.
            var up = Vector3.Cross(Vector3.Normalize(viewDirection), right);

            foreach (var edge in sigEdges)
            {
                cancellationToken.ThrowIfCancellationRequested();

                var a = edge.Start;
                var b = edge.End;

                // The coordinates are dot products with the right and up axes, so depth along the
                // view is dropped.
                var p2a = new Vector2(Vector3.Dot(a, right), Vector3.Dot(a, up));
                var p2b = new Vector2(Vector3.Dot(b, right), Vector3.Dot(b, up));

                // Skips edges seen end-on, which would project to a single point.
                if (!IsPointEqual(p2a, p2b))
                    projectedEdges.Add(new ProjectedEdge(p2a, p2b, edge));
            }
        }

        cancellationToken.ThrowIfCancellationRequested();
        Console.WriteLine($"Total projected edges: {projectedEdges.Count}");
        var pe = (ReadOnlyList<ProjectedEdge>)projectedEdges;

        // --- 2) Пересечения (sweep line) ---
        var intersections = _intersectionFinder.FindIntersectionsEnumerable(pe, cancellationToken);

        // --- 3) Выбор отрисовки по проекции ---
        _occlusionDetector.SetScene(scene, viewDirection);

        var results = new ConcurrentBag<Segment>();

        var bagContext = results;
        // Called through the interface, so any detector the constructor takes serves. Segments are
        // collected in a concurrent bag because the handler may be called from several threads, so
        // result order is not fixed.
        _occlusionDetector.TestOcclusion<ConcurrentBag<Segment>>(
            intersections,
            viewDirection,
            handler: (ctx, seg) => ctx.Add(seg),
            context: bagContext,
            cancellationToken: cancellationToken
        );

        // ToList copies the bag after TestOcclusion has returned.
        return new ProjectionResult(results.ToList(), viewDirection);
    }
}
