/*
 * Converts Resistance to a plain Double through ValueObjectsAccess.Ohm and back. On the way back
 * the number passes through Resistance.CreateOrThrow, and any exception from it reaches the caller
 * uncaught.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoResistanceConverter : DtoConverter<Resistance, Double>
    {
        public override Double ToDto(Resistance objInstance)
        {
            return ValueObjectsAccess.Ohm.ValueInOhm(objInstance.Ohm);
        }

        public override Resistance FromDto(Double dtoObject)
        {
            return Resistance.CreateOrThrow(ValueObjectsAccess.Ohm.FromOhm(dtoObject));
        }
    }
}
