/*
 * Edge2 stores an undirected edge, ordering its vertex indices so that V0 <= V1; Scene2 only holds
 * the meshes.
 */
using Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;

public readonly struct Edge2(int a, int b, int face) : IComparable<Edge2>
{
    public readonly int V0 = a < b ? a : b;
    public readonly int V1 = a < b ? b : a;

    public readonly int FaceIndex = face;

    /// <summary>
    /// Ignores FaceIndex, so one edge shared by two faces compares equal.
    /// </summary>
    public int CompareTo(Edge2 other)
    {
        var i = V0.CompareTo(other.V0);
        return i == 0 ? V1.CompareTo(other.V1) : i;
    }
}

public sealed class Scene2(IReadOnlyList<Mesh> meshes)
{
    public IReadOnlyList<Mesh> Meshes { get; } = meshes;
}
