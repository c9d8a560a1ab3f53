/*
 * Stores a Pressure as a double in pascals, taken from its Pascal component. When a DTO is read,
 * the number is rebuilt as pascals and passed through Pressure.CreateOrThrow.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoPressureConverter : DtoConverter<Pressure, double>
    {
        public override double ToDto(Pressure objInstance)
        {
            return ValueObjectsAccess.Pascal.ValueInPascal(objInstance.Pascal);
        }

        public override Pressure FromDto(double dtoObject)
        {
            return Pressure.CreateOrThrow(ValueObjectsAccess.Pascal.FromPascal(dtoObject));
        }
    }
}
