/*
 * Describes Voltage as a field type usable in custom families. CreateField wraps Voltage.Default
 * in a new DataField, DtoVoltageConverter handles DTO conversion, and a constant GUID identifies
 * the kind.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class VoltageTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Galmeria.Common.ValueObjects.Electricity.Voltage);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// The type is written in full each time because no using directive brings the Electricity
        /// namespace into this file.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<Galmeria.Common.ValueObjects.Electricity.Voltage>(Galmeria.Common.ValueObjects.Electricity.Voltage.Default);

        public string LocalizedName { get; } = Strings.Voltage;
        public IDtoConverter DtoConverter { get; } = new DtoVoltageConverter();

        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("{EFE70F17-0744-4b20-B948-9A2C31F35455}"));
    }
}
