/*
 * Cuts a static graphic's mesh using the cut direction, start and length read from the graphic.
 * Compressible data cuts its stored mesh, while plain data first builds a mesh from its vertices
 * and faces.
 */
using Galmeria.Mesh;
using Guard;

namespace Galmeria.ModelsRepository.BasicData;

public static class StaticGraphicExtensions
{
    public static MeshCuttingParameters GetMeshCuttingParameters(this IStaticGraphicBase graphic)
    {
        ThrowIf.Argument.IsNull(graphic);
        return new MeshCuttingParameters(graphic.CutDirection, graphic.CutStart, graphic.CutLength);
    }

    public static MeshCutResult CutMesh(this IStaticGraphicCompressible data)
    {
        ThrowIf.Argument.IsNull(data);
        return data.CompressedMesh.Mesh.Cut(data.GetMeshCuttingParameters());
    }

    public static MeshCutResult CutMesh(this IStaticGraphic data)
    {
        ThrowIf.Argument.IsNull(data);
        // A new mesh is built from the vertex and face lists on every call before cutting.
        return new Mesh.Mesh(data.Vertices, data.Faces).Cut(data.GetMeshCuttingParameters());
    }
}
