/*
 * Round-trips a small tetrahedron, four vertices and four triangles, through MeshCompressor with
 * each encoding method, and checks that damaged input is refused. Compress wraps the static
 * arrays, passes empty spans for the two other float inputs, and keeps the output by copying the
 * span its callback receives. TriangleKeys turns triangles into text keys that do not depend on
 * order, so the comparison holds even if vertices are renumbered or triangles and corners are
 * reordered.
 */
using Galmeria.Geometry.Compression;

namespace Galmeria.Platform.Tests.Compression;

public class MeshCompressorTests
{
    private static readonly float[] Positions = [0, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1];
    private static readonly int[] Triangles = [0, 1, 2, 0, 1, 3, 0, 2, 3, 1, 2, 3];

    private static byte[] Compress(EncodingOptions options)
    {
        var mesh = new MeshWrapper(Positions, Triangles, ReadOnlySpan<float>.Empty, ReadOnlySpan<float>.Empty);
        byte[] result = [];
        // ToArray copies the span, so the bytes are kept after the callback returns.
        MeshCompressor.Compress(mesh, options, (span, _) => result = span.ToArray(), 0);
        return result;
    }

    private static HashSet<string> TriangleKeys(ReadOnlySpan<float> positions, ReadOnlySpan<int> triangles)
    {
        var keys = new HashSet<string>();
        for (int t = 0; t < triangles.Length; t += 3)
        {
            var corners = new List<string>();
            for (int k = 0; k < 3; k++)
            {
                // Each index points at three consecutive floats, so it is scaled by 3: index 2
                // reads floats 6 to 8, which are (0, 1, 0).
                int i = triangles[t + k] * 3;
                // Positions are rounded to three decimals before they are compared.
                corners.Add($"{positions[i]:F3},{positions[i + 1]:F3},{positions[i + 2]:F3}");
            }
            // Sorting the corners gives the same key whichever vertex a triangle starts from and
            // whatever its winding.
            corners.Sort(StringComparer.Ordinal);
            keys.Add(string.Join("|", corners));
        }
        return keys;
    }

    [Theory]
    [InlineData(EncodingOptions.EncodingMethod.Sequential)]
    [InlineData(EncodingOptions.EncodingMethod.EdgeBreaking)]
    public void CompressedMeshDecompressesToTheSameTriangles(EncodingOptions.EncodingMethod method)
    {
        byte[] data = Compress(new EncodingOptions { CurrentEncodingMethod = method });

        // Keys are built inside the callback from the spans the wrapper exposes.
        var decompressed = MeshCompressor.Decompress(data, wrapper => TriangleKeys(wrapper.Positions, wrapper.Triangles));

        // Comparing sets ignores the order of the triangles.
        Assert.Equal(TriangleKeys(Positions, Triangles), decompressed);
    }

    [Fact]
    public void DataWithoutTheDracoPrefixIsRefusedBeforeTheNativeCall()
    {
        byte[] data = Compress(new EncodingOptions());
        // Only the first byte changes; the expected InvalidOperationException comes before any
        // native call.
        data[0] = (byte)'X';

        Assert.Throws<InvalidOperationException>(() => MeshCompressor.Decompress(data, wrapper => wrapper.VertexCount));
    }

    [Fact]
    public void CorruptedBodyIsReportedByTheNativeLibrary()
    {
        // Cutting the data to 8 bytes leaves its start unchanged, so the failure is expected from
        // the native decoder, with its own message.
        byte[] data = Compress(new EncodingOptions())[..8];

        var error = Assert.ThrowsAny<Exception>(() => MeshCompressor.Decompress(data, wrapper => wrapper.VertexCount));
        Assert.Equal("corrupted data", error.Message);
    }
}
