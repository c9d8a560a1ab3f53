/*
 * Maps a Radian value object to a plain double in radians and back. Both directions are delegated
 * to the ValueObjectsAccess radian helpers.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoRadianConverter : DtoConverter<Radian, double>
    {
        public override double ToDto(Radian objInstance)
        {
            return ValueObjectsAccess.Radian.ValueInRadian(objInstance);
        }

        public override Radian FromDto(double dtoObject)
        {
            return ValueObjectsAccess.Radian.FromRadian(dtoObject);
        }
    }
}
