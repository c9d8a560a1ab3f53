/*
 * Registers VolumetricFlowPressurePair as a field type that custom families may use. It is
 * converted by DtoVolumetricFlowPressurePairConverter and identified by a fixed GUID.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class VolumetricFlowPressurePairTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(VolumetricFlowPressurePair);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// A new field's pair is built from VolumetricFlow.Default and Pressure.Default. Both are
        /// named in full because their namespaces are not imported, and both are read again on
        /// every call.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<VolumetricFlowPressurePair>(new VolumetricFlowPressurePair(Galmeria.Common.ValueObjects.HVAC.VolumetricFlow.Default,
                Galmeria.Common.ValueObjects.Common.Pressure.Default));

        public string LocalizedName { get; } = Strings.VolumetricFlowPressurePair;
        public IDtoConverter DtoConverter { get; } = new DtoVolumetricFlowPressurePairConverter();
        
        /// <summary>
        /// The braced GUID literal gives every instance the same id.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("{F1FC9BFB-EF64-49AC-ADF0-3FB53FAB6E3D}"));
    }
}
