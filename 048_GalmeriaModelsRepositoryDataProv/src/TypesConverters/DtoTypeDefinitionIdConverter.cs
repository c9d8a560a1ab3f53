/*
 * Converts TypeDefinitionId to and from a DTO holding its Guids. ToDto copies ToGuids() into a new
 * list.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoTypeDefinitionIdConverter : DtoConverter<TypeDefinitionId, DtoTypeDefinitionId>
    {
        public override DtoTypeDefinitionId ToDto(TypeDefinitionId objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoTypeDefinitionId {Guids = objInstance.ToGuids().ToList() };
        }

        public override TypeDefinitionId FromDto(DtoTypeDefinitionId dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            // Guids can still be null if an initializer or a deserializer sets it that way. The
            // exception message is this converter's own ToString, not the DTO's.
            var typeClassIds = dtoObject.Guids ?? throw new DtoWasNotInitException(ToString() ?? string.Empty);
            return new TypeDefinitionId(typeClassIds);
        }
    }
}
