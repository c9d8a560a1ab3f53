/*
 * Converts Temperature to a Double through ValueObjectsAccess.Kelvin and back. It rebuilds the
 * value with Temperature.CreateOrThrow, so a stored number it rejects throws to the caller.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoTemperatureConverter : DtoConverter<Temperature, Double>
    {
        public override Double ToDto(Temperature objInstance)
        {
            return ValueObjectsAccess.Kelvin.ValueInKelvin(objInstance.Kelvin);
        }

        public override Temperature FromDto(Double dtoObject)
        {
            return Temperature.CreateOrThrow(ValueObjectsAccess.Kelvin.FromKelvin(dtoObject));
        }
    }
}
