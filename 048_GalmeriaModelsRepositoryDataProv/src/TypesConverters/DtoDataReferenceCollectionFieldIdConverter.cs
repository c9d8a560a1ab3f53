/*
 * Stores a data reference collection field id as its text using the id's explicit string
 * conversion, and rebuilds it with the constructor; null is refused in both directions.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoDataReferenceCollectionFieldIdConverter : DtoConverter<DataReferenceCollectionFieldId, string>
    {
        public override string ToDto(DataReferenceCollectionFieldId objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return (string)objInstance;
        }

        public override DataReferenceCollectionFieldId FromDto(string dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return new DataReferenceCollectionFieldId(dtoObject);
        }
    }
}
