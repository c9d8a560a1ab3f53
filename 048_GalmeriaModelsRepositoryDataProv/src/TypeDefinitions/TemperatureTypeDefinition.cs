/*
 * Describes Temperature as a field type usable in custom families. Its starting value is built
 * from a Celsius reading, and DtoTemperatureConverter handles DTO conversion.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

using Galmeria.Common.ValueObjects.Common;

using static Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class TemperatureTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Temperature);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// Kelvin.FromCelsius(0) feeds Temperature.CreateOrThrow on every call. If that value were
        /// rejected, the call would throw instead of returning a field.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<Temperature>(Temperature.CreateOrThrow(Kelvin.FromCelsius(0)));

        public string LocalizedName { get; } = Strings.Temperature;
        public IDtoConverter DtoConverter { get; } = new DtoTemperatureConverter();

        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("{1D098A12-01C5-4EC7-BCF8-722CEE352F33}"));
    }
}
