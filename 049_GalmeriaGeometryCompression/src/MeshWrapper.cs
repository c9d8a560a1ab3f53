/*
 * Holds a mesh as four read-only spans and checks when built that their lengths agree. Positions
 * and triangles must be non-empty, with lengths divisible by three; normals and texture
 * coordinates may be empty, but otherwise they must match the vertex count. VertexCount and
 * TriangleCount are derived from span lengths rather than stored.
 */
using System.Runtime.CompilerServices;

namespace Galmeria.Geometry.Compression;

public readonly ref struct MeshWrapper
{
    internal const int VerticesInTriangle = 3;

    internal const int ComponentsPerPosition = 3;

    internal const int ComponentsPerNormal = 3;

    internal const int ComponentsPerTextureCoordinates = 2;

    public MeshWrapper(
        ReadOnlySpan<float> positions,
        ReadOnlySpan<int> triangles,
        ReadOnlySpan<float> normals,
        ReadOnlySpan<float> textureCoordinates)
    {
        ThrowIfSpanLengthIsInvalid(positions, divisor: ComponentsPerPosition, nameof(positions));
        ThrowIfSpanLengthIsInvalid(triangles, divisor: VerticesInTriangle, nameof(triangles));

        // For example, 12 position floats give 4 vertices, so non-empty normals must have 12
        // floats and texture coordinates 8.
        int expectedVertices = positions.Length / ComponentsPerPosition;

        if (!normals.IsEmpty)
        {
            ThrowIf.Precondition.Failed(expectedVertices * ComponentsPerNormal == normals.Length, "Wrong normal data");
        }

        if (!textureCoordinates.IsEmpty)
        {
            ThrowIf.Precondition.Failed(expectedVertices * ComponentsPerTextureCoordinates == textureCoordinates.Length,
                "Wrong texture coordinates data");
        }

        Positions = positions;
        Triangles = triangles;
        Normals = normals;
        TextureCoordinates = textureCoordinates;
    }

    public int VertexCount => Positions.Length / ComponentsPerPosition;

    public int TriangleCount => Triangles.Length / VerticesInTriangle;

    public ReadOnlySpan<float> Positions { get; }

    public ReadOnlySpan<int> Triangles { get; }

    public ReadOnlySpan<float> Normals { get; }

    public ReadOnlySpan<float> TextureCoordinates { get; }

    private static void ThrowIfSpanLengthIsInvalid<T>(ReadOnlySpan<T> span, int divisor, string argumentName)
    {
        // Empty spans are rejected before the divisibility test, since a length of zero would pass
        // it.
        ThrowIf.Precondition.Failed(!span.IsEmpty, "span is empty!");
        ThrowIf.Precondition.Failed(span.Length % divisor == 0, $"Count of {argumentName} elements is not divisible by {divisor}");
    }
}
