using System;
using System.Collections.Generic;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

/// <summary>
/// Defines a contract for spatial indexes that support insertion, removal, and querying of edges based on spatial
/// bounds.
/// </summary>
/// <remarks>Implementations of this interface provide efficient storage and retrieval of edges within a
/// multi-dimensional space, enabling operations such as spatial queries and updates. This interface is typically
/// used in computational geometry, computer graphics, and spatial databases for tasks like collision detection,
/// nearest neighbor search, and region queries. All methods are designed to support performance-critical scenarios
/// where spatial data needs to be managed dynamically.</remarks>
internal interface ISpatialIndex
{
    /// <summary>
    /// Remove relies on the index locating the same edge that was inserted.
    /// </summary>
    void Insert(ProjectedEdge edge);
    void Remove(ProjectedEdge edge);
    /// <summary>
    /// This overload allocates a new list for each query.
    /// </summary>
    List<ProjectedEdge> Search(BoundingBox bbox);
    /// <summary>
    /// This overload passes the caller's context to the handler along with each hit. A static
    /// lambda can use it to avoid capturing state and allocating.
    /// </summary>
    void Search<TContext>(BoundingBox bbox, Action<TContext, ProjectedEdge> handler, TContext context);
}
