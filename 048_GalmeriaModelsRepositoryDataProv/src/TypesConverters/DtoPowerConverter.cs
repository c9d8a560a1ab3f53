/*
 * Stores a Power as a double in watts, taken from its Watt component. When a DTO is read, the
 * number is rebuilt as watts and passed through Power.CreateOrThrow.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoPowerConverter : DtoConverter<Power, double>
    {
        public override double ToDto(Power objInstance)
        {
            return ValueObjectsAccess.Watt.ValueInWatt(objInstance.Watt);
        }

        public override Power FromDto(double dtoObject)
        {
            return Power.CreateOrThrow(ValueObjectsAccess.Watt.FromWatt(dtoObject));
        }
    }
}
