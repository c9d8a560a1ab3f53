/*
 * Registers TaggedCrossSectionArea, an area paired with a ConnectionPointTag, as a field type that
 * custom families may use, with its own DTO converter and a fixed GUID id.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions {
    [TypeDefinition]
    internal sealed class TaggedCrossSectionAreaTypeDefinition : ITypeDefinition {
        public Type ValueType => typeof(TaggedCrossSectionArea);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// The starting value combines Area.Default with default(ConnectionPointTag), which is the
        /// tag type's language default rather than any constructed tag.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<TaggedCrossSectionArea>(new TaggedCrossSectionArea(
                Galmeria.Common.ValueObjects.Common.Area.Default, default(ConnectionPointTag)));

        public string LocalizedName { get; } = Strings.TaggedCrossSectionArea;
        public IDtoConverter DtoConverter { get; } = new DtoTaggedCrossSectionAreaConverter();

        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("EE6F1323-F541-4F2D-BB40-341D8486A4FB"));
    }
}
