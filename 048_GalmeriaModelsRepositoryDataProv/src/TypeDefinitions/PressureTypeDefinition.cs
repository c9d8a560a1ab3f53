/*
 * Describes Pressure for the data provider. The localized name and converter are fixed per
 * instance, the id is a constant GUID, and the field factory starts from Pressure.Default. Custom
 * families may use it.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PressureTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Galmeria.Common.ValueObjects.Common.Pressure);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() =>
            new DataField<Galmeria.Common.ValueObjects.Common.Pressure>(
                Galmeria.Common.ValueObjects.Common.Pressure.Default);

        public string LocalizedName { get; } = Strings.Pressure;
        public IDtoConverter DtoConverter { get; } = new DtoPressureConverter();

        /// <summary>
        /// The Guid constructor accepts this braced form as well as the bare form used elsewhere.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("{E2CFADB5-8142-4D58-9C51-A109D69C394F}"));
    }
}
