using System.Diagnostics.CodeAnalysis;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public sealed class CircleBy3PointsFinder
    {
        private const double Epsilon = 1e-4;

        private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1.0);

        /// <summary>
        /// Finds the circle through three points. The result's matrix has its origin at the centre,
        /// X towards <paramref name="point1"/> and Z along (point2 − point1) × (point3 − point1), so
        /// the points follow each other with growing angle. Coincident or collinear points give false.
        /// </summary>
        [MustUseReturnValue]
        public static bool TryFind(in Position3D point1, in Position3D point2, in Position3D point3,
                                   [MaybeNullWhen(false)] out CircleBy3PointsResult result)
        {
            result = null;

            Vector3 u = (point2 - point1) / OneMeter;
            Vector3 v = (point3 - point1) / OneMeter;
            Vector3 w = u.CrossProduct(v);
            if (u.IsZero(Epsilon) || v.IsZero(Epsilon) || w.IsZero(Epsilon * Epsilon))
                return false;

            // Circumcentre relative to point1: ((|u|²v − |v|²u) × w) / (2|w|²).
            Vector3 toCenter = (v * u.SquaredLength() - u * v.SquaredLength()).CrossProduct(w) / (2 * w.SquaredLength());
            Position3D center = point1 + toCenter * OneMeter;

            if (!Length.TryCreate(ValueObjectsAccess.Meter.FromMeter(toCenter.Length()), out Length? radius))
                return false;

            Vector3 xAxis = -toCenter.Normalize();
            Vector3 zAxis = w.Normalize();
            result = new CircleBy3PointsResult(radius, new TransformationMatrixStruct(center, xAxis, zAxis.CrossProduct(xAxis), zAxis));
            return true;
        }
    }


    [PublicAPI]
    public sealed class CircleBy3PointsResult
    {
        /// <summary>
        /// Radius must not be null; the matrix is a struct passed by reference and copied into the
        /// property, so later changes to the caller's value are not seen.
        /// </summary>
        internal CircleBy3PointsResult(Length                          radius,
                                       in TransformationMatrixStruct   transformationMatrix)
        {
            Guard.ThrowIf.Argument.IsNull(radius, nameof(radius));

            Radius = radius;
            TransformationMatrix = transformationMatrix;
        }


        public Length                 Radius { get; }
        public TransformationMatrixStruct TransformationMatrix { get; }
    }
}
