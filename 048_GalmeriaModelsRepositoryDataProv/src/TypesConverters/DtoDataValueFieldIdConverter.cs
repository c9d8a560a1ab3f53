/*
 * Converts a data value field id to and from its DTO by delegating to DtoDataValueFieldId, whose
 * constructor and ToDataValueFieldId do the null checks.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoDataValueFieldIdConverter : DtoConverter<DataValueFieldId, DtoDataValueFieldId>
    {
        public override DtoDataValueFieldId ToDto(DataValueFieldId objInstance)
        {
            return new DtoDataValueFieldId(objInstance);
        }

        public override DataValueFieldId FromDto(DtoDataValueFieldId dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return dtoObject.ToDataValueFieldId();
        }
    }
}
