/*
 * Collects a mesh as vertices added one by one plus one full triangle index list handed over at
 * once. Build creates the Mesh and clears both fields, so the same builder can be filled again.
 * Build throws when either part is missing. Because this is a struct, callers must pass it by ref,
 * or additions land in a copy.
 */
using Galmeria.GraphicPrimitives;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Customization;

public struct MeshBuilderFacesAtOnce : IVerticesAggregator<Position3D>, IFacesAggregatorAtOnce
{
    private List<Position3D>? _vertices;
    private IReadOnlyList<int>? _indices;

    public Mesh.Mesh Build()
    {
        Guard.ThrowIf.Field.IsNull(_vertices);
        Guard.ThrowIf.Field.IsNull(_indices);

        var mesh = new Mesh.Mesh(_vertices, _indices);

        // Clearing makes a second Build without new data throw rather than return the same lists
        // again.
        _vertices = null;
        _indices = null;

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

    public void AddVertex(in Position3D vertex)
    {
        _vertices ??= new List<Position3D>();
        _vertices.Add(vertex);
    }

    public void SetFaces(IReadOnlyList<int> indices)
    {
        Guard.ThrowIf.Argument.IsNull(indices);
        // Each three indices form one triangle. A count of 6 passes and a count of 7 throws.
        Guard.ThrowIf.Precondition.Failed(indices.Count % 3 == 0, $"Wrong indices count: {indices.Count}");
        // The caller's list object is stored as is, not copied.
        _indices = indices;
    }

    void IVerticesAggregator<Position3D>.AddVertex(in Position3D vertex)
    {
        AddVertex(in vertex);
    }
}
