using System;
using System.Diagnostics.CodeAnalysis;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public sealed class EllipseBy3PointsFinder
    {
        private const double Epsilon = 1e-4;

        private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1.0);

        /// <summary>
        /// Finds the ellipse that has <paramref name="point1"/> and <paramref name="point2"/> as the
        /// ends of one axis (the width, along X of the result's matrix, whose origin is the centre)
        /// and passes through <paramref name="point3"/> (Y points to its side). False when the points
        /// coincide, are collinear, or point3 does not lie strictly between the ends along the axis.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryFind(in Position3D point1, in Position3D point2, in Position3D point3,
                                   [MaybeNullWhen(false)] out EllipseBy3PointsResult result)
        {
            result = null;

            Vector3 axis = (point2 - point1) / OneMeter;
            if (axis.IsZero(Epsilon))
                return false;

            double semiWidth = axis.Length() / 2;
            Vector3 xAxis = axis.Normalize();
            Position3D center = point1 + xAxis * ValueObjectsAccess.Meter.FromMeter(semiWidth);

            Vector3 toThird = (point3 - center) / OneMeter;
            double x = toThird.DotProduct(xAxis);
            Vector3 side = toThird - xAxis * x;
            double ratio = 1 - x * x / (semiWidth * semiWidth);
            if (side.IsZero(Epsilon) || ratio <= 0)
                return false;

            // x²/a² + y²/b² = 1 solved for b.
            double semiHeight = side.Length() / Math.Sqrt(ratio);
            if (!Length.TryCreate(ValueObjectsAccess.Meter.FromMeter(2 * semiHeight), out Length? height) ||
                !Length.TryCreate(ValueObjectsAccess.Meter.FromMeter(2 * semiWidth), out Length? width))
                return false;

            Vector3 yAxis = side.Normalize();
            result = new EllipseBy3PointsResult(height, width, new TransformationMatrixStruct(center, xAxis, yAxis, xAxis.CrossProduct(yAxis)));
            return true;
        }
    }


    [PublicAPI]
    public sealed class EllipseBy3PointsResult
    {
        /// <summary>
        /// Height and width are both required non-null; the result is immutable once built, and the
        /// matrix is copied in.
        /// </summary>
        internal EllipseBy3PointsResult(Length                         height,
                                        Length                         width,
                                        in TransformationMatrixStruct transformationMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(width, nameof(width));

            Height = height;
            Width = width;
            TransformationMatrix = transformationMatrix;
        }


        /// <summary>
        /// Height and Width are kept as given; nothing here checks their order or sign.
        /// </summary>
        public Length                           Height { get; }
        public Length                           Width  { get; }
        public TransformationMatrixStruct TransformationMatrix { get; }
    }
}
