/*
 * Converts a ProjectionTransformationMatrix to the shared DtoTransformationMatrix and back.
 * Writing wraps the object's Matrix in a new DTO. Reading rebuilds a matrix from the DTO and casts
 * it to TransformationMatrixStruct before constructing the projection matrix.
 */
using Galmeria.CommonValueObjects;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoProjectionTransformationMatrixConverter : DtoConverter<ProjectionTransformationMatrix, DtoTransformationMatrix>
    {
        public override DtoTransformationMatrix ToDto(ProjectionTransformationMatrix objInstance)
        {
            ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            var behindBack = objInstance.Matrix;
            return new DtoTransformationMatrix(behindBack);
        }

        public override ProjectionTransformationMatrix FromDto(DtoTransformationMatrix dtoObject)
        {
            ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // The explicit cast turns the result of ToTransformationMatrix into the
            // TransformationMatrixStruct that the ProjectionTransformationMatrix constructor takes
            // here.
            return new ProjectionTransformationMatrix((TransformationMatrixStruct)dtoObject.ToTransformationMatrix());
        }
    }
}
