/*
 * Describes VolumetricFlow as a field type usable in custom families. CreateField returns a new
 * DataField seeded with VolumetricFlow.Default, and DtoVolumetricFlowConverter handles DTO
 * conversion.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class VolumetricFlowTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Galmeria.Common.ValueObjects.HVAC.VolumetricFlow);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() => new DataField<Galmeria.Common.ValueObjects.HVAC.VolumetricFlow>(Galmeria.Common.ValueObjects.HVAC.VolumetricFlow.Default);
        public string LocalizedName { get; } = Strings.VolumetricFlow;
        /// <summary>
        /// The initializer creates this once per definition instance, so repeated reads return the
        /// same converter object.
        /// </summary>
        public IDtoConverter DtoConverter { get; } = new DtoVolumetricFlowConverter();

        /// <summary>
        /// The GUID is a constant in braces, a form the Guid constructor accepts.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("{A44B82A3-59B5-4912-B109-BC7A99FFFF40}"));
    }
}
