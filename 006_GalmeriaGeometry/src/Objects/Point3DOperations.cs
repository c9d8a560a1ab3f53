/*
 * Lets the kd-tree work on Point3D by forwarding squared distances to the point's DistanceTo2 and
 * reading each Axis coordinate through the point's indexer.
 */
using Galmeria.Geometry.Trees.KdTree;
using JetBrains.Annotations;

namespace Galmeria.Geometry.Objects
{
    [PublicAPI]
    public sealed class Point3DOperations : IPointOperations<Point3D>
    {
        public double SquareDistanceBetween(Point3D first, Point3D second)
        {
            return first.DistanceTo2(second);
        }


        public double GetCoordinate(Point3D point, Axis axis)
        {
            return point[axis];
        }
    }
}
