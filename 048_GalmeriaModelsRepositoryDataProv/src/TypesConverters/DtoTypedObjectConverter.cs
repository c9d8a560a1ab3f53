/*
 * Converts a TypedObject to a byte payload plus its Type and back. The serialization itself is
 * done by an IConcurrentCustomTypeSerializer, injected once and shared by every call.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    public sealed class DtoTypedObjectConverter : DtoConverter<TypedObject, DtoTypedObject>
    {
        public DtoTypedObjectConverter(IConcurrentCustomTypeSerializer customTypeSerializer)
        {
            Guard.ThrowIf.Argument.IsNull(customTypeSerializer, nameof(customTypeSerializer));
            _customTypeSerializer = customTypeSerializer;
        }

        public override DtoTypedObject ToDto(TypedObject objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            // objInstance.Type is stored beside the bytes so that FromDto can restore it.
            return new DtoTypedObject(_customTypeSerializer.Serialize(objInstance), objInstance.Type);
        }

        public override TypedObject FromDto(DtoTypedObject dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            // Deserialize receives the whole DTO, bytes and Type together, and the returned
            // TypedObject reuses dtoObject.ValueType.
            return new TypedObject(_customTypeSerializer.Deserialize(dtoObject), dtoObject.ValueType);
        }

        private readonly IConcurrentCustomTypeSerializer _customTypeSerializer;
    }
}
