/*
 * Stores a triangle's three corners and a unit normal computed once from (V2-V1)×(V3-V1), so the
 * V1→V2→V3 winding sets its direction.
 */
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

public record struct Triangle3D
{
    public Triangle3D(Vector3 v1, Vector3 v2, Vector3 v3)
    {
        this.V1 = v1;
        this.V2 = v2;
        this.V3 = v3;
        // Collinear or coincident corners give a zero cross product, and normalising it yields NaN
        // components.
        this.Normal = Vector3.Normalize(Vector3.Cross(this.V2 - this.V1, this.V3 - this.V1));
    }

    public readonly Vector3 V1 { get; }

    public readonly Vector3 V2 { get; }

    public readonly Vector3 V3 { get; }

    public readonly Vector3 Normal { get; }
}
