using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public sealed class EllipseBy3PointsFinder
    {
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
