/*
 * Maps a KilogramPerMeter value object to a plain double holding its value in kilograms per meter,
 * and back again, through the matching ValueObjectsAccess helpers in both directions.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoKilogramPerMeterConverter : DtoConverter<KilogramPerMeter, double>
    {
        public override double ToDto(KilogramPerMeter objInstance)
        {
            return ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(objInstance);
        }

        public override KilogramPerMeter FromDto(double dtoObject)
        {
            return ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(dtoObject);
        }
    }
}
