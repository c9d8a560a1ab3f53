/*
 * Adapts DtoVector3 to the DtoConverter contract. FromDto rejects a null DTO before calling
 * ToVector3, while ToDto passes the vector straight to the DTO constructor.
 */
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoVector3Converter : DtoConverter<Vector3, DtoVector3>
    {
        public override DtoVector3 ToDto(Vector3 objInstance)
        {
            return new DtoVector3(objInstance);
        }

        public override Vector3 FromDto(DtoVector3 dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToVector3();
        }
    }
}
