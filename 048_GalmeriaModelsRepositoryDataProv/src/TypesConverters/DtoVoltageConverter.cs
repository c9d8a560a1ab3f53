/*
 * Converts Voltage to a double through ValueObjectsAccess.Volt and back. It rebuilds the value
 * with Voltage.CreateOrThrow, so a rejected number surfaces as an exception to the caller.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoVoltageConverter : DtoConverter<Voltage, double>
    {
        public override double ToDto(Voltage objInstance)
        {
            return ValueObjectsAccess.Volt.ValueInVolt(objInstance.Volt);
        }

        public override Voltage FromDto(double dtoObject)
        {
            return Voltage.CreateOrThrow(ValueObjectsAccess.Volt.FromVolt(dtoObject));
        }
    }
}
