using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public sealed class CircleBy3PointsFinder
    {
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
