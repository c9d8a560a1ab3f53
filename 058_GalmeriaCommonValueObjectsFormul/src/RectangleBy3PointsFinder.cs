/*
 * Builds a rectangle from two corners on one side and a third point that fixes how far the
 * opposite side lies. It returns the width, the height and a centred frame.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public sealed class RectangleBy3PointsFinder
    {
        private const double Epsilon = 1e-4;

        private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1.0);

        /// <summary>
        /// Finds the rectangle with one side from <paramref name="point1"/> to <paramref name="point2"/>
        /// (the width, along X) whose opposite side passes through <paramref name="point3"/> (the height,
        /// along Y). The result's matrix has its origin at the centre. False for coincident or collinear points.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryFind(in Position3D point1, in Position3D point2, in Position3D point3,
                                   [MaybeNullWhen(false)] out RectangleBy3PointsResult result)
        {
            // The out value stays null on every false return.
            result = null;

            Vector3 side = (point2 - point1) / OneMeter;
            if (side.IsZero(Epsilon))
                return false;

            Vector3 xAxis = side.Normalize();
            Vector3 toThird = (point3 - point1) / OneMeter;
            // Subtracts the part of toThird along the side, leaving only the perpendicular offset.
            // Where point3 falls along the side does not matter. Example: point1 (0,0,0), point2
            // (4,0,0), point3 (1,3,0) give across (0,3,0), height 3 and width 4.
            Vector3 across = toThird - xAxis * toThird.DotProduct(xAxis);
            // A failed Length.TryCreate also returns false. The checks run in order and stop at
            // the first failure.
            if (across.IsZero(Epsilon) ||
                !Length.TryCreate(ValueObjectsAccess.Meter.FromMeter(across.Length()), out Length? height) ||
                !Length.TryCreate(ValueObjectsAccess.Meter.FromMeter(side.Length()), out Length? width))
                return false;

            // The centre is point1 plus half the diagonal (side + across). In the example,
            // (4,3,0)/2 gives the centre (2,1.5,0).
            Position3D center = point1 + (side + across) / 2 * OneMeter;
            Vector3 yAxis = across.Normalize();
            // X × Y gives the normal (0,0,1) in the example, which makes the frame right-handed.
            result = new RectangleBy3PointsResult(height, width, new TransformationMatrixStruct(center, xAxis, yAxis, xAxis.CrossProduct(yAxis)));
            return true;
        }
    }


    [PublicAPI]
    public sealed class RectangleBy3PointsResult
    {
        internal RectangleBy3PointsResult(Length                         height,
                                          Length                         width,
                                          in TransformationMatrixStruct transformationMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(width, nameof(width));

            Height = height;
            Width = width;
            TransformationMatrix = transformationMatrix;
        }


        public Length                           Height { get; }
        public Length                           Width  { get; }
        public TransformationMatrixStruct TransformationMatrix { get; }
    }
}
