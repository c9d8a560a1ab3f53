/*
 * Exercises the triangle-mesh value objects: cutting a mesh with a plane across X and a gap that
 * shifts the far part, merging near-duplicate vertices, converting to and from millimetre DTOs,
 * and compression. Every mesh starts from Strip, a flat 2 by 1 m rectangle, built with the small
 * metre helpers. Results are compared in one of two ways. Bounding boxes are compared within
 * Meter.Epsilon. Triangles turns a mesh into a set of triangle keys that ignores vertex order
 * within a face and the order of faces.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;
using Galmeria.GraphicPrimitives.DTO;
using Galmeria.Mesh;
using Galmeria.MeshCompression;
using TriangleMesh = Galmeria.Mesh.Mesh;

namespace Galmeria.Platform.Tests.ValueObjects;

public class MeshTests
{
    private static Meter M(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static Position3D P(double x, double y, double z) => new(M(x), M(y), M(z));

    /// <summary>The rectangle 0..2 × 0..1 as two triangles.</summary>
    private static TriangleMesh Strip() => new([P(0, 0, 0), P(2, 0, 0), P(2, 1, 0), P(0, 1, 0)], [0, 1, 2, 0, 2, 3]);

    /// <summary>
    /// The plane is normal to X at start, and length is the gap: the part beyond the plane comes
    /// back shifted along X by that distance.
    /// </summary>
    private static MeshCuttingParameters CutAt(double start, double length) =>
        new(Vector3.XAxis, M(start), Distance.CreateOrThrow(M(length)));

    /// <summary>
    /// Each triangle becomes one key: its three vertices formatted to three decimals, sorted
    /// ordinally and joined. A face listed as (1,2,0) therefore gives the same key as (0,1,2), and
    /// the set drops repeated triangles.
    /// </summary>
    private static HashSet<string> Triangles(TriangleMesh mesh) => Enumerable.Range(0, mesh.Faces.Count / 3)
        .Select(t => string.Join("|", Enumerable.Range(0, 3).Select(k => mesh.Vertices[mesh.Faces[t * 3 + k]])
                                               .Select(v => $"{ValueObjectsAccess.Meter.ValueInMeter(v.X):F3},{ValueObjectsAccess.Meter.ValueInMeter(v.Y):F3},{ValueObjectsAccess.Meter.ValueInMeter(v.Z):F3}")
                                               .Order(StringComparer.Ordinal)))
        .ToHashSet();

    [Fact]
    public void CuttingSplitsAtThePlaneAndShiftsTheTail()
    {
        // A cut at x=1 with a gap of 3 leaves the head on x 0..1 and moves the piece on x 1..2 by
        // 3 to 4..5. BoundingBoxForCutMesh covers both, giving 0..5.
        MeshCutResult result = Strip().Cut(CutAt(1, 3));

        Assert.True(BoundingBox3D.Create(result.HeadMesh.Vertices).Equals(BoundingBox3D.Create(P(0, 0, 0), P(1, 1, 0)), Meter.Epsilon));
        Assert.True(BoundingBox3D.Create(result.TailMesh.Vertices).Equals(BoundingBox3D.Create(P(4, 0, 0), P(5, 1, 0)), Meter.Epsilon));
        // Each half of the strip is a quad: two clipped pieces give three triangles, the cut edge points are shared.
        Assert.Equal(5, result.HeadMesh.Vertices.Count);
        Assert.Equal(3, result.HeadMesh.Faces.Count / 3);
        Assert.True(Strip().BoundingBoxForCutMesh(CutAt(1, 3)).Equals(BoundingBox3D.Create(P(0, 0, 0), P(5, 1, 0)), Meter.Epsilon));
    }

    [Fact]
    public void CutThroughVerticesAddsNoEmptyTriangles()
    {
        // The plane at x=2 only touches the strip's right edge, so no triangle crosses it. The
        // head holds the same triangles as the strip, and the tail is the shared Empty instance.
        MeshCutResult result = Strip().Cut(CutAt(2, 1));

        Assert.Equal(Triangles(Strip()), Triangles(result.HeadMesh));
        Assert.Same(TriangleMesh.Empty, result.TailMesh);
    }

    [Fact]
    public void ZeroLengthCutKeepsTheMeshWhole()
    {
        TriangleMesh mesh = Strip();
        // With a zero gap, Cut hands back the very same mesh instance as the head.
        MeshCutResult result = mesh.Cut(new MeshCuttingParameters(Vector3.XAxis, M(1), Distance.Zero));

        Assert.Same(mesh, result.HeadMesh);
        Assert.Same(TriangleMesh.Empty, result.TailMesh);
    }

    [Fact]
    public void SharedVerticesAreMergedAndRepeatedFacesDropped()
    {
        // The fourth point lies 0.00001 m from the second, and the test expects only three
        // vertices to remain.
        TriangleMesh mesh = SharedVerticesMeshFactory.ToSharedVerticesMesh(
            [P(0, 0, 0), P(1, 0, 0), P(0, 1, 0), P(1.00001, 0, 0)], [3, 0, 1, 2, 3, 0, 3, 2, 3, 1, 2, 0]);

        Assert.Equal(3, mesh.Vertices.Count);
        Assert.Equal([3, 0, 1, 2], mesh.Faces);
    }

    [Fact]
    public void GraphicPrimitivesConvertToDtosInMillimetres()
    {
        var shell = new ShellEntity(Strip(), Color.FromSRgb(10, 20, 30, 255));
        var dto = new ShellEntityDataTransferObject(MeshDataTransferObject.FromMesh(shell.Mesh), shell.Color);

        // Vertex 2 of Strip is (2, 1, 0) m, which the DTO holds as 2000, 1000, 0 millimetres.
        Assert.Equal(new Position3DDataTransferObject(2000, 1000, 0), dto.Mesh.Vertices[2]);
        Assert.Equal(Triangles(shell.Mesh), Triangles(dto.ToShellEntity().Mesh));

        // The rotation about Z by a half pi must survive the trip through the DTO: afterwards
        // (1,0,0) still maps to (0,1,0).
        var matrix = TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.ZAxis, Angle.HalfPi);
        var transformation = TransformationDataTransferObject.FromTransformation(matrix).ToTransformation();
        Assert.True((P(1, 0, 0) * (TransformationMatrixStruct)transformation).Equals(P(0, 1, 0), Meter.Epsilon));
    }

    [Fact]
    public void MeshWithANaNVertexHasNoMesh()
    {
        // A NaN coordinate makes ToMesh give null instead of a mesh.
        var dto = new MeshDataTransferObject([new Position3DDataTransferObject(double.NaN, 0, 0)], []);

        Assert.Null(dto.ToMesh());
    }

    [Fact]
    public void CompressedMeshDecompressesToTheSameTriangles()
    {
        CompressedMesh compressed = MeshCompressor.ToCompressedMesh(Strip());

        Assert.Equal(Triangles(Strip()), Triangles(compressed.Mesh));
    }

    [Fact]
    public void MeshThatIsNotATriangleListCompressesToEmpty()
    {
        // Two indices do not make a whole triangle. Both that list and the empty mesh compress to
        // something whose Mesh is the shared Empty instance.
        Assert.Same(TriangleMesh.Empty, MeshCompressor.ToCompressedMesh(new TriangleMesh([P(0, 0, 0), P(1, 0, 0)], [0, 1])).Mesh);
        Assert.Same(TriangleMesh.Empty, MeshCompressor.ToCompressedMesh(TriangleMesh.Empty).Mesh);
    }
}
