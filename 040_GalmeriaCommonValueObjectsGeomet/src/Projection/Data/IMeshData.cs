/*
 * Exposes mesh geometry as read-only lists of 3D vertices and integer indices, plus an integer
 * mesh id.
 */
using System.Collections.Generic;
using System.Numerics;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Data;

public interface IMeshData
{
    IReadOnlyList<Vector3> Vertices { get; }

    IReadOnlyList<int> Indices { get; }

    [PublicAPI]
    int MeshId { get; }
}
