/*
 * Stores a mesh face as one of its boundary half-edges plus a normal. CalculateNormal derives the
 * normal by following Next links from that half-edge. It takes three consecutive vertices, so
 * their winding order decides which way the normal points.
 */
using System.Numerics;

using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

public sealed class HalfEdgeFace
{
    public HalfEdge HalfEdge { get; internal set; }

    public Vector3 Normal { get; internal set; }

    /// <summary>
    /// Each constructor sets only one of Normal and Id; the other keeps its default value.
    /// </summary>
    public HalfEdgeFace(Vector3 normal) => this.Normal = normal;

    public HalfEdgeFace(int id) => this.Id = id;

    [PublicAPI]
    public int Id { get; }

    /// <summary>
    /// Returns zero when the Next chain is shorter than three or a target is null. It also returns
    /// zero for near-collinear points, where the cross product is shorter than 1e-6. Otherwise it
    /// returns a unit normal following the right-hand rule over v0→v1→v2.
    /// </summary>
    public Vector3 CalculateNormal()
    {
        if (this.HalfEdge?.Next?.Next == null ||
            this.HalfEdge.Target == null ||
            this.HalfEdge.Next.Target == null ||
            this.HalfEdge.Next.Next.Target == null)
        {
            return Vector3.Zero;
        }

        // Берем три последовательные вершины грани
        var v0 = this.HalfEdge.Target.Position;
        var v1 = this.HalfEdge.Next.Target.Position;
        var v2 = this.HalfEdge.Next.Next.Target.Position;

        // Вычисляем векторы
        var edge1 = v1 - v0;
        var edge2 = v2 - v0;

        // Векторное произведение дает нормаль
        var normal = Vector3.Cross(edge1, edge2);

        // Проверяем на вырожденность (если векторы коллинеарны)
        if (normal.Length() < 1e-6f)
        {
            return Vector3.Zero;
        }

        // Нормализуем результат
        return Vector3.Normalize(normal);
    }

    public override string ToString()
    {
        return $"HalfEdgeFace(Normal: {this.Normal}, HalfEdge: {(this.HalfEdge != null ? this.HalfEdge.Target.Position.ToString() : "null")})";
    }
}
