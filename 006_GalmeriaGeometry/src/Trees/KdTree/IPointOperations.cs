/*
 * Supplies per-point math for any point type T: the squared distance between two points and the
 * value along a chosen Axis.
 */
using JetBrains.Annotations;

namespace Galmeria.Geometry.Trees.KdTree
{
    public interface IPointOperations<in T>
    {
        [Pure]
        double SquareDistanceBetween(T first, T second);

        [Pure]
        double GetCoordinate(T point, Axis axis);
    }
}
