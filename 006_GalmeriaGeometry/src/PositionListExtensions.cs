/*
 * Simplifies a 3D polyline by dropping interior points that lie on the straight segment from the
 * last kept point to the following point. The first and last points are always kept.
 */
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;

namespace Galmeria.Geometry;

[PublicAPI]
public static class PositionListExtensions
{
    [PublicAPI]
    public static IReadOnlyList<Position3D> RemoveRedundant(this IReadOnlyList<Position3D> pointList)
    {
        ThrowIf.Argument.IsNull(pointList);

        // With fewer than three points there is no interior point, so the same list is returned.
        if (pointList.Count < 3)
        {
            return pointList;
        }

        var result = new List<Position3D> { pointList.First() };

        for (var i = 1; i < pointList.Count - 1; i++)
        {
            // Comparing against the last kept point, rather than the previous input point, lets a
            // whole run of collinear points collapse into one segment.
            var start = result.Last();
            ThrowIf.Argument.IsNull(start);

            var pt1 = pointList[i];
            var pt2 = pointList[i + 1];

            var dd = (pt2.ToVector() - start.ToVector()).Length();
            var d1 = (pt1.ToVector() - start.ToVector()).Length();
            var d2 = (pt1.ToVector() - pt2.ToVector()).Length();
            // By the triangle inequality, pt1 lies on segment start–pt2 only when dd equals d1+d2.
            // For example, (0,0,0),(1,0,0),(2,0,0) gives 2 = 1+1, so (1,0,0) is dropped.
            if (!DoubleExtensions.EqualsWithEpsilon(dd, d1 + d2, 1e-05))
            {
                result.Add(pt1);
            }
        }

        result.Add(pointList.Last());

        return result;
    }
}
