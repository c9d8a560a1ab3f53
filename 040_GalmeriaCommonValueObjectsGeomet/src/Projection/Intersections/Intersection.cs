/*
 * Presents one edge's split parameters as a sequence framed by 0 and 1. The constructor sorts the
 * supplied list in place, descending for a reverted edge, and the indexer returns 1 - value for
 * reverted edges, so {0.3, 0.8} reads 0, 0.2, 0.7, 1 in either direction.
 */
using Guard;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

readonly struct Intersection
{
  readonly ProjectedEdge _edge;
  readonly List<Single>? _parameters;

  public Intersection(ProjectedEdge edge, List<Single>? parameters)
  {
    _edge = edge;
    _parameters = parameters;

    if(this._parameters == null) return;

    if(_edge.Reverted)
      this._parameters.Sort((x, y) => y.CompareTo(x));
    else
      this._parameters.Sort((x, y) => x.CompareTo(y));
  }

  public OriginalEdge OriginalEdge => _edge.OriginalEdge;

  /// <summary>
  /// The two endpoints are always counted, so a null list gives 2 and three parameters give 5.
  /// </summary>
  public Int32 Count => _parameters == null ? 2 : _parameters.Count + 2;

  public Single this[Int32 index]
  {
    get
    {
      if(index == 0) return 0f;

      if(index == Count - 1) return 1f;

      Guard.ThrowIf.Field.IsNull(this._parameters);

      var value = _parameters![index - 1];
      if(_edge.Reverted) return 1.0f - value;

      return value;
    }
  }
}
