/*
 * Collects a mesh as vertices and triangles added one at a time. Each AddFace appends three
 * indices to one flat list. Build creates the Mesh from both lists and clears them, and it throws
 * when either list was never created. Being a struct, it has to be passed by ref, because a copy
 * would receive the additions instead. The capacity methods only preallocate space.
 */
using Galmeria.GraphicPrimitives;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Customization;

public struct MeshBuilderFacesByOne : IVerticesAggregator<Position3D>, IFacesAggregatorByOne
{
    private List<Position3D>? _vertices;
    private List<int>? _faces;

    public Mesh.Mesh Build()
    {
        Guard.ThrowIf.Field.IsNull(_vertices);
        Guard.ThrowIf.Field.IsNull(_faces);

        var mesh = new Mesh.Mesh(_vertices, _faces);

        _vertices = null;
        _faces = null;

        return mesh;
    }

    public void EnsureVerticesCapacity(int count)
    {
        if (_vertices is null)
        {
            _vertices = new List<Position3D>(count);
        }
        else
        {
            _vertices.EnsureCapacity(count);
        }
    }

    /// <summary>
    /// The capacity counts indices, not triangles. GenerateWallsMesh passes 6 per wall, which is
    /// two triangles of three indices each.
    /// </summary>
    public void EnsureFacesCapacity(int indicesCount)
    {
        if (_faces is null)
        {
            _faces = new List<int>(indicesCount);
        }
        else
        {
            _faces.EnsureCapacity(indicesCount);
        }
    }

    public void AddVertex(in Position3D vertex)
    {
        _vertices ??= new List<Position3D>();
        _vertices.Add(vertex);
    }

    public void AddFace(int i1, int i2, int i3)
    {
        // The list is created lazily, so faces can be added without a prior capacity call.
        _faces ??= new List<int>();

        _faces.Add(i1);
        _faces.Add(i2);
        _faces.Add(i3);
    }

    void IVerticesAggregator<Position3D>.AddVertex(in Position3D vertex)
    {
        AddVertex(in vertex);
    }
}
