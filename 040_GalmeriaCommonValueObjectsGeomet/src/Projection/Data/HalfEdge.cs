/*
 * Represents one directed edge of a half-edge mesh, running from Source to Target. Both vertices
 * are fixed at construction. AdjacentFace, Pair and Next are filled in afterwards by the owning
 * mesh: the face on this edge's side, the oppositely directed twin, and the following edge around
 * the same face. Key ignores direction, so both halves of one edge share it.
 */
using System.Numerics;

using Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

public sealed class HalfEdge : IOriginalEdge
{
    public int Id { get; }

    public int MeshId { get; }

    public Vector3 Start => this.Source.Position;

    public Vector3 End => this.Target.Position;

    public HalfEdgeVertex Source { get; }

    public HalfEdgeVertex Target { get; }

    public HalfEdgeFace AdjacentFace { get; internal set; }

    public HalfEdge Pair { get; internal set; }

    public HalfEdge Next { get; internal set; }

    /// <summary>
    /// Holds the smaller vertex Id first, so 7→3 and 3→7 both get (3, 7); the mesh uses it to visit
    /// each undirected edge once.
    /// </summary>
    public (int, int) Key { get; }

    public HalfEdge(HalfEdgeVertex source, HalfEdgeVertex target, int id, int meshId = 0)
    {
        this.Source = source;
        this.Target = target;
        this.Id = id;
        this.MeshId = meshId;

        int minId = Math.Min(this.Source.Id, this.Target.Id);
        int maxId = Math.Max(this.Source.Id, this.Target.Id);
        this.Key = new ValueTuple<int, int>(minId, maxId);
    }

    public override string ToString()
    {
        return $"HalfEdge(Source: {(this.Source != null ? this.Source.Position.ToString() : "null")}, " +
               $"Target: {(this.Target != null ? this.Target.Position.ToString() : "null")}, " +
               $"Twin: {(this.Pair != null ? "exists" : "null")}, " +
               $"Next: {(this.Next != null ? "exists" : "null")}, " +
               $"AdjacentFaceNormal: {(this.AdjacentFace != null ? this.AdjacentFace.Normal.ToString() : "null")})";
    }

    /// <summary>
    /// Copies the mesh Id and the current endpoint positions into a new OriginalEdge; later links
    /// are not carried over.
    /// </summary>
    public static implicit operator OriginalEdge(HalfEdge edge) => new(edge.MeshId, edge.Start, edge.End);
}
