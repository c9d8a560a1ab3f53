/*
 * Stores an electric current as a plain double of amperes. Reading goes through
 * Current.CreateOrThrow, so a stored number that Current refuses fails on read.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoCurrentConverter : DtoConverter<Current, double>
    {
        public override double ToDto(Current objInstance)
        {
            return ValueObjectsAccess.Ampere.ValueInAmpere(objInstance.Ampere);
        }

        public override Current FromDto(double dtoObject)
        {
            return Current.CreateOrThrow(ValueObjectsAccess.Ampere.FromAmpere(dtoObject));
        }
    }
}
