/*
 * Adapts the DtoRepositoryObjectIdExtensions methods to the converter interface, so a
 * RepositoryObjectId can be converted like any other type. Both directions reject null before the
 * conversion is delegated.
 */
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoRepositoryObjectIdConverter : DtoConverter<RepositoryObjectId, DtoRepositoryObjectId>
    {
        public override DtoRepositoryObjectId ToDto(RepositoryObjectId id)
        {
            ThrowIf.Argument.IsNull(id, nameof(id));

            return DtoRepositoryObjectIdExtensions.ToDto(id);
        }

        public override RepositoryObjectId FromDto(DtoRepositoryObjectId dtoObject)
        {
            ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return DtoRepositoryObjectIdExtensions.FromDto(dtoObject);
        }
    }
}
