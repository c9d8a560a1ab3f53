/*
 * Exposes a list of edges and a matching array of per-edge parameter lists as a read-only list of
 * Intersection values. Each value is created on demand by the indexer or by the struct enumerator,
 * which also receives the cancellation token.
 */
using System.Collections;
using Guard;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

readonly partial struct Intersections : IReadOnlyList<Intersection>
{
  readonly IReadOnlyList<ProjectedEdge>? _edges;
  readonly List<Single>[] _parameters;
  readonly CancellationToken _cancellationToken;

  public Intersections(IReadOnlyList<ProjectedEdge>? edges, List<Single>[] parameters, CancellationToken cancellationToken)
  {
    _edges = edges;
    _parameters = parameters;
    _cancellationToken = cancellationToken;
  }

  /// <summary>
  /// Returning the struct enumerator lets foreach over this type avoid boxing it.
  /// </summary>
  public Enumerator GetEnumerator() { return new(_edges, _parameters, _cancellationToken); }

  IEnumerator<Intersection> IEnumerable<Intersection>.GetEnumerator() { return GetEnumerator(); }

  IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

  public Int32 Count => _parameters.Length;

  public Intersection this[Int32 index]
  {
    get
    {
      if(index < 0 || index >= _parameters.Length) throw new ArgumentOutOfRangeException(nameof(index));

      // Unlike the enumerator, which yields nothing when the edges list is null, this indexer
      // reads the edges list directly.
      return new(_edges![index], _parameters[index]);
    }
  }
}
