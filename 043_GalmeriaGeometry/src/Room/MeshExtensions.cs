using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Room;

/// <summary>
/// 075's Mesh has no Deconstruct; RoomGeometry takes a built mesh apart into its vertices and faces.
/// </summary>
internal static class MeshExtensions
{
    public static void Deconstruct(this Mesh.Mesh mesh, out IReadOnlyList<Position3D> vertices, out IReadOnlyList<int> faces)
    {
        vertices = mesh.Vertices;
        faces = mesh.Faces;
    }
}
