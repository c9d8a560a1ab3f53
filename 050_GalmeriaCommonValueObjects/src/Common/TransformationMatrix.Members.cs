namespace Galmeria.Common.ValueObjects.Common
{
    public sealed partial class TransformationMatrix
    {
        /// <inheritdoc cref="TransformationMatrixStruct.op_Multiply(in TransformationMatrixStruct, in TransformationMatrixStruct)" />
        public static TransformationMatrix operator *(TransformationMatrix left, TransformationMatrix right) =>
            left._matrix * right._matrix;
    }
}
