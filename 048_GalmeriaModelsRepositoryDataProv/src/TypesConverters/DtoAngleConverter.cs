/*
 * Stores an angle as a plain double of its radian value and rebuilds it with the Angle
 * constructor.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoAngleConverter : DtoConverter<Angle, double>
    {
        public override double ToDto(Angle objInstance)
        {
            // Unwraps the radian quantity to its raw number.
            return ValueObjectsAccess.Radian.ValueInRadian(objInstance.Radian);
        }

        public override Angle FromDto(double dtoObject)
        {
            return new Angle(ValueObjectsAccess.Radian.FromRadian(dtoObject));
        }
    }
}
