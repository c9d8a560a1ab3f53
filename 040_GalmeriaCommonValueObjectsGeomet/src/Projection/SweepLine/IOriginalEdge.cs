using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

using global::System;

/// <summary>
/// Represents an edge of a mesh, defined by two 3D points and associated with a specific mesh instance.
/// </summary>
/// <remarks>Implementations of this interface provide information about the endpoints of an edge and the
/// mesh they belong to. This interface is typically used in geometric algorithms that require access to edge connectivity
/// and mesh association, such as mesh simplification, rendering, or geometric queries.</remarks>
public interface IOriginalEdge
{
    /// <summary>
    /// This identifies the mesh the edge belongs to, so that edges from different meshes can be
    /// told apart.
    /// </summary>
    int MeshId { get; }
    
    /// <summary>
    /// Gets the starting point of the edge in three-dimensional space.
    /// </summary>
    Vector3 Start { get; }
    /// <summary>
    /// Gets the endpoint of the edge in three-dimensional space.
    /// </summary>
    Vector3 End { get; }
}
