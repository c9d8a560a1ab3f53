/*
 * Walks the edge list and the parameter array in step and builds each Intersection only when
 * MoveNext reaches its index. The cancellation token is checked once per step, so a long
 * enumeration can be stopped between items.
 */
using System.Collections;
using Guard;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

readonly partial struct Intersections : IReadOnlyList<Intersection>
{
  public struct Enumerator : IEnumerator<Intersection>
  {
    readonly IReadOnlyList<ProjectedEdge>? _edges;
    readonly List<Single>[]? _parameters;
    readonly CancellationToken _cancellationToken;
    Int32 _index;
    Intersection _current;

    public Enumerator(IReadOnlyList<ProjectedEdge>? edges, List<Single>[]? parameters, CancellationToken cancellationToken)
    {
      _edges = edges;
      _parameters = parameters;
      _cancellationToken = cancellationToken;
      _index = -1;
      _current = default;
    }

    public Intersection Current => _current;

    Object? IEnumerator.Current => _current;

    public Boolean MoveNext()
    {
      _index++;

      // The parameter array alone sets the length, so the edge list needs at least as many
      // entries; null inputs yield an empty sequence.
      if(this._parameters == null || this._edges == null || _index >= this._parameters.Length) return false;

      this._cancellationToken.ThrowIfCancellationRequested();
      List<Single> parameters = this._parameters[_index];
      // Building an Intersection sorts this parameter list in place, so every pass over the
      // sequence sorts the shared lists again.
      _current = new(this._edges[_index], parameters);
      return true;
    }

    public void Reset()
    {
      _index = -1;
      _current = default;
    }

    public void Dispose() { }
  }
}
