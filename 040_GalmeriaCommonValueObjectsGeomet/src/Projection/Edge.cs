using System;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;

/// <summary>
///     Represents an edge in the scene.
/// </summary>
public readonly struct Edge : IComparable<Edge>
{
    /// <summary>
    ///     First endpoint of the edge.
    /// </summary>
    public readonly int V0;

    /// <summary>
    ///     Second endpoint of the edge.
    /// </summary>
    public readonly int V1;

    /// <summary>
    ///     Index of the face the edge belongs to.
    /// </summary>
    public readonly int FaceIndex;

    /// <summary>
    ///     Create an Edge.
    /// </summary>
    /// <param name="a">First vertex index.</param>
    /// <param name="b">Second vertex index.</param>
    /// <param name="face">Index of the face this edge belongs to.</param>
    public Edge(int a, int b, int face)
    {
        // The endpoints are stored in ascending order so that an edge shared by two faces yields
        // the same (V0, V1) however each face winds it.
        if (a < b)
        {
            this.V0 = a;
            this.V1 = b;
        }
        else
        {
            this.V0 = b;
            this.V1 = a;
        }

        this.FaceIndex = face;
    }

    /// <summary>
    ///     Compare for ordering.
    /// </summary>
    public int CompareTo(Edge other)
    {
        // FaceIndex is ignored here, so edges with the same endpoints from different faces compare
        // equal.
        var c = this.V0.CompareTo(other.V0);
        return c != 0 ? c : this.V1.CompareTo(other.V1);
    }
}
