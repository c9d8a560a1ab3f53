using System.Collections.Generic;
using System.Threading;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

/// <summary>
/// Defines a method for identifying intersection points among sweep line edges.
/// </summary>
/// <remarks>Implementations of this interface provide algorithms for detecting intersections among a set of sweep
/// line edges. This is commonly used in computational geometry for tasks such as polygon clipping, map rendering, or
/// event scheduling. The method supports cooperative cancellation and is thread-safe if the implementation
/// allows.</remarks>
internal interface IIntersectionFinder
{
    /// <summary>
    /// Each edge is paired with the set of split parameters found for it. A HashSet removes split
    /// values that are repeated exactly, but not values that are only nearly equal.
    /// </summary>
    IReadOnlyList<(ProjectedEdge Edge, HashSet<float> Splits)> FindIntersections(
        ReadOnlyList<ProjectedEdge> edges, 
        CancellationToken cancellationToken = default);

    /// <summary>
    /// This is the same search returned as an Intersections value instead of a materialized list.
    /// </summary>
    Intersections FindIntersectionsEnumerable(
        ReadOnlyList<ProjectedEdge> edges,
        CancellationToken cancellationToken = default);
}
