/*
 * Wraps a constant list of incut points as a read-only list whose equality follows the points in
 * order. Equals compares the lists element by element, and GetHashCode adds each point to a
 * HashCode in the same order, so equal sequences give equal hashes.
 */
using System.Collections;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// The incut points of a surface, in order.
/// </summary>
public sealed class SurfaceIncutPoints : IReadOnlyList<IncutPoint>, IEquatable<SurfaceIncutPoints>
{
    public static readonly SurfaceIncutPoints Empty = new(ConstantList<IncutPoint>.Empty);

    private readonly ConstantList<IncutPoint> _points;

    public SurfaceIncutPoints(ConstantList<IncutPoint> points)
    {
        // Rejects a list struct that reports itself as not valid.
        Guard.ThrowIf.Argument.IsStructNotInitialized(points.IsValid);

        _points = points;
    }

    public int Count => _points.Count;

    public IncutPoint this[int index] => _points[index];

    public IEnumerator<IncutPoint> GetEnumerator() => _points.AsEnumerable().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// Order matters, so the points [a, b] and [b, a] are not equal.
    /// </summary>
    public bool Equals(SurfaceIncutPoints? other) => other is not null && this.SequenceEqual(other);

    public override bool Equals(object? obj) => obj is SurfaceIncutPoints other && Equals(other);

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        foreach (var point in _points)
        {
            hashCode.Add(point);
        }

        return hashCode.ToHashCode();
    }
}
