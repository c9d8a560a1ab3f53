/*
 * Converts between a rotation matrix and three Euler angles about X, Y and Z. From builds the
 * three axes from the negated input angles and places the position at the origin. Extract reads
 * those axes back into angles and negates its results, undoing the negation From applies.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Extensions;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public static class EulerAngles
    {
        public static void Extract(TransformationMatrixStruct matrix, out Angle xAngle, out Angle yAngle, out Angle zAngle)
        {
            Vector3 xAxis = matrix.XAxis();
            // Each axis is normalized only when its length is not within 1e-05 of zero, so a
            // degenerate axis is kept as is instead of tripping the Throw strategy; normalizing
            // strips any scale from the matrix.
            if (!xAxis.Length().EqualsWithEpsilon(0.0d, 1e-05)) xAxis = xAxis.Normalize(ZeroVectorStrategy.Throw, 1e-05);

            Vector3 yAxis = matrix.YAxis();
            if (!yAxis.Length().EqualsWithEpsilon(0.0d, 1e-05)) yAxis = yAxis.Normalize(ZeroVectorStrategy.Throw, 1e-05);

            Vector3 zAxis = matrix.ZAxis();
            if (!zAxis.Length().EqualsWithEpsilon(0.0d, 1e-05)) zAxis = zAxis.Normalize(ZeroVectorStrategy.Throw, 1e-05);

            double r11 = xAxis.X;
            double r12 = xAxis.Y;
            double r13 = xAxis.Z;
            double r21 = yAxis.X;
            double r22 = yAxis.Y;
            double r23 = yAxis.Z;
            double r31 = zAxis.X;
            double r32 = zAxis.Y;
            double r33 = zAxis.Z;

            Radian angleX = Radian.Atan2(r23, r33);
            // c2 is the cosine of the Y rotation and is never negative, so angleY lands in [-π/2,
            // π/2].
            double c2 = Math.Sqrt(r11 * r11 + r12 * r12);
            Radian angleY = Radian.Atan2(-r13, c2);

            double s1 = Radian.Sin(angleX);
            double c1 = Radian.Cos(angleX);

            // angleZ uses the sine and cosine of angleX instead of dividing by c2, so it stays
            // defined when c2 is zero, i.e. when Y is at ±90°.
            Radian angleZ = Radian.Atan2(s1 * r31 - c1 * r21, c1 * r22 - s1 * r32);

            // Negated to match the sign convention that From undoes by negating its inputs.
            xAngle = new Angle(-angleX);
            yAngle = new Angle(-angleY);
            zAngle = new Angle(-angleZ);
        }

        [MustUseReturnValue]
        public static TransformationMatrixStruct From(Angle xAngle, Angle yAngle, Angle zAngle)
        {
            double cx = Angle.Cos(-xAngle);
            double cy = Angle.Cos(-yAngle);
            double cz = Angle.Cos(-zAngle);

            double sx = Angle.Sin(-xAngle);
            double sy = Angle.Sin(-yAngle);
            double sz = Angle.Sin(-zAngle);

            double v11 = cy * cz;
            double v12 = cy * sz;
            double v13 = -sy;

            double v21 = -cx * sz + sx * sy * cz;
            double v22 = cx * cz + sx * sy * sz;
            double v23 = sx * cy;

            double v31 = sx * sz + cx * sy * cz;
            double v32 = -sx * cz + cx * sy * sz;
            double v33 = cx * cy;

            ref Position3D position = ref Position3D.Zero;
            Vector3 xAxisUnit = new Vector3(v11, v12, v13);
            Vector3 yAxisUnit = new Vector3(v21, v22, v23);
            Vector3 zAxisUnit = new Vector3(v31, v32, v33);

            return new TransformationMatrixStruct(position, xAxisUnit, yAxisUnit, zAxisUnit);
        }
    }
}
