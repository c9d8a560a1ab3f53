/*
 * Tests whether a point lies inside a triangle by checking each edge.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public static class TriangleHelper
    {
        [Pure]
        public static bool PointInTriangle(in Position3D pickPoint,
                                           in Position3D firstPoint,
                                           in Position3D secondPoint,
                                           in Position3D thirdPoint)
        {
            // For each edge, the pick point must be on the same side as the opposite vertex. A
            // point on an edge passes that check.
            return SideHelper.SameSide(in pickPoint,   in firstPoint, in secondPoint, in thirdPoint) &&
                   SideHelper.SameSide(in pickPoint,   in secondPoint, in firstPoint, in thirdPoint) &&
                   SideHelper.SameSide(in pickPoint,   in thirdPoint, in firstPoint, in secondPoint);
        }
    }
}
