/*
 * Pairs a point with its payload; the tree places and ranks elements only by Point.
 */
namespace Galmeria.Geometry.Trees.KdTree;

[PublicAPI]
public sealed class KdTreeElement<TPoint, TValue>
{
    public KdTreeElement(TPoint point, TValue value)
    {
        Point = point;
        Value = value;
    }

    public TPoint Point { get; }
    [PublicAPI] public TValue Value { get; }
}
