/*
 * Holds a mesh vertex with a fixed position and Id, plus one outgoing half-edge used as the entry
 * point for walks around it.
 */
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

public sealed class HalfEdgeVertex(Vector3 position, int id)
{
    public int Id { get; } = id;

    public Vector3 Position { get; } = position;

    /// <summary>
    /// Null until a face uses this vertex; the mesh then sets it once.
    /// </summary>
    public HalfEdge OutgoingHalfEdge { get; internal set; }

    public override string ToString()
    {
        return $"HalfEdgeVertex(Position: {this.Position}, OutgoingHalfEdge: {(this.OutgoingHalfEdge != null ? this.OutgoingHalfEdge.Target.Position.ToString() : "null")})";
    }
}
