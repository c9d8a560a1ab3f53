/*
 * Finds how far one coordinate system's origin lies from a reference plane through the other's
 * origin, using the cross product of their Z axes as the plane normal.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Axes
{
    public static class JointElementHelper
    {
        private static (Meter heightDifference, Vector3 directionRelativeToDatumPlane)
            CalculateHeightDifference(TransformationMatrix from, TransformationMatrix to)
        {
            var fromZAxis = from.ZAxis();
            var toZAxis = to.ZAxis();
            // Нормаль к опорной плоскости находим через векторное произведение осей Z.
            var zAxesAngle = fromZAxis.CrossProduct(in toZAxis);
            // Parallel or opposite Z axes give a near-zero cross product, which cannot serve as a
            // plane normal.
            if (zAxesAngle.IsZero(1e-05))
            {
                // Если оси Z параллельны, берём ось Y исходной системы координат.
                zAxesAngle = from.YAxis();
            }

            // Signed distance of to's origin from the plane through from's origin; with the Y-axis
            // fallback this plane is from's XZ plane.
            var heightDifference = PlaneGeometryHelper.GetSignDistanceToPlane(from.Translation, zAxesAngle, to.Translation);

            var directionRelativeToDatumPlane =
                zAxesAngle.Normalize(ZeroVectorStrategy.ReturnInvalid, 1e-05);

            return (heightDifference, directionRelativeToDatumPlane);
        }
    }
}
