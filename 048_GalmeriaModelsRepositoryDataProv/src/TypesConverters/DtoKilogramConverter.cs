/*
 * Maps a Kilogram value object to a plain double holding its value in kilograms, and back again,
 * through the ValueObjectsAccess kilogram helpers in both directions.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoKilogramConverter : DtoConverter<Kilogram, double>
    {
        public override double ToDto(Kilogram objInstance)
        {
            return ValueObjectsAccess.Kilogram.ValueInKilogram(objInstance);
        }

        public override Kilogram FromDto(double dtoObject)
        {
            return ValueObjectsAccess.Kilogram.FromKilogram(dtoObject);
        }
    }
}
