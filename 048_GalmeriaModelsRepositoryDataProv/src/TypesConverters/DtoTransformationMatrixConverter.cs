/*
 * Adapts DtoTransformationMatrix to the DtoConverter contract. Both directions reject null first;
 * the twelve-slot layout and the null-array check live in the DTO's constructor and
 * ToTransformationMatrix.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoTransformationMatrixConverter : DtoConverter<TransformationMatrix, DtoTransformationMatrix>
    {
        public override DtoTransformationMatrix ToDto(TransformationMatrix objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoTransformationMatrix(objInstance);
        }

        public override TransformationMatrix FromDto(DtoTransformationMatrix dtoTransformationObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoTransformationObject, nameof(dtoTransformationObject));
            return dtoTransformationObject.ToTransformationMatrix();
        }
    }
}
