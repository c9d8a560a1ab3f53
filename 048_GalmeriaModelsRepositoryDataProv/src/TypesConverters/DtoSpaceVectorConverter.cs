/*
 * Adapts DtoSpaceVector to the DtoConverter contract by delegating to its constructor and to
 * ToSpaceVector.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoSpaceVectorConverter : DtoConverter<SpaceVector, DtoSpaceVector>
    {
        public override DtoSpaceVector ToDto(SpaceVector objInstance)
        {
            return new DtoSpaceVector(objInstance);
        }

        public override SpaceVector FromDto(DtoSpaceVector dtoObject)
        {
            // Only this direction checks for null; ToDto passes its argument straight to the DTO
            // constructor.
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToSpaceVector();
        }
    }
}
