using Galmeria.Common.ValueObjects.Common;

using JetBrains.Annotations;


namespace Galmeria.Common.ValueObjects.Formulas
{
    [PublicAPI]
    public sealed class RectangleBy3PointsFinder
    {
    }


    [PublicAPI]
    public sealed class RectangleBy3PointsResult
    {
        /// <summary>
        /// Height and width must be non-null; the matrix is copied in, leaving the result
        /// immutable.
        /// </summary>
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


        /// <summary>
        /// Height and Width are stored as given, with no check on order or sign.
        /// </summary>
        public Length                           Height { get; }
        public Length                           Width  { get; }
        public TransformationMatrixStruct TransformationMatrix { get; }
    }
}
