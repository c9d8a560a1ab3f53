/*
 * Stores a data reference field id as its text using its explicit string cast, and constructs a
 * new id from that text on read; nulls are refused.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoDataReferenceFieldIdConverter : DtoConverter<DataReferenceFieldId, string>
    {
        public override string ToDto(DataReferenceFieldId objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return (string)objInstance;
        }

        public override DataReferenceFieldId FromDto(string dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return new DataReferenceFieldId(dtoObject);
        }
    }
}
