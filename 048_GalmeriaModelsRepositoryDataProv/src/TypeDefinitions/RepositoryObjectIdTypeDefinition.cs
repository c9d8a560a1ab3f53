/*
 * Describes RepositoryObjectId as a storable field type, giving its value type, name, DTO
 * converter, a fixed GUID id and a factory for new fields.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class RepositoryObjectIdTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(RepositoryObjectId);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// The starting value pairs a ModelId and a ModelObjectId, both built from Guid.Empty, with
        /// null passed as the third constructor argument.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<RepositoryObjectId>(new RepositoryObjectId(
                new ModelId(Guid.Empty),
                new ModelObjectId(Guid.Empty),
                null));

        public string LocalizedName { get; } = Strings.RepositoryObjectId;
        public IDtoConverter DtoConverter { get; } = new DtoRepositoryObjectIdConverter();

        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("{C47BBF79-BBBE-4735-92BB-8A0ED955B679}"));
    }
}
