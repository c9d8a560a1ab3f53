/*
 * A spatial index without structure: edges sit in a plain list, and every search tests each stored
 * bounding box against the query, so a search takes time linear in the number of stored edges.
 */
namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

internal class DumbIndex : ISpatialIndex
{
    private readonly List<ProjectedEdge> _edges = [];

    public void Insert(ProjectedEdge edge)
    {
        _edges.Add(edge);
    }

    public void Remove(ProjectedEdge edge)
    {
        // Removes only the first equal entry; an edge that is not stored is ignored.
        _edges.Remove(edge);
    }

    public List<ProjectedEdge> Search(BoundingBox bbox)
    {
        List<ProjectedEdge> results = [];
        Search(bbox, (context, edge) => context.Add(edge), results);
        return results;
    }

    public void Search<TContext>(BoundingBox bbox, Action<TContext, ProjectedEdge> handler, TContext context)
    {
        foreach (var edge in _edges)
        {
            if (edge.BoundingBox.Intersects(bbox))
                handler(context, edge);
        }
    }
}
