
/*
 * Extension methods that flatten a RepositoryObjectId into a DTO of two Guids plus GeneratedId and
 * rebuild it. Each direction rejects a null argument before reading any field.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal static class DtoRepositoryObjectIdExtensions
    {
        public static DtoRepositoryObjectId ToDto(this RepositoryObjectId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            return new DtoRepositoryObjectId { ModelId = id.ModelId.ToGuid(), ObjectId = id.Id.ToGuid(), GeneratedId = id.GeneratedId };
        }

        public static RepositoryObjectId FromDto(this DtoRepositoryObjectId dto)
        {
            Guard.ThrowIf.Argument.IsNull(dto, nameof(dto));
            return new RepositoryObjectId(new ModelId(dto.ModelId), new ModelObjectId(dto.ObjectId), dto.GeneratedId);
        }
    }
}
