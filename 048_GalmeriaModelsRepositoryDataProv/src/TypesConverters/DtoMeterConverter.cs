/*
 * Maps a Meter value object to a plain double in meters and back. Both directions are delegated to
 * the ValueObjectsAccess meter helpers.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoMeterConverter : DtoConverter<Meter, double>
    {
        public override double ToDto(Meter objInstance)
        {
            return ValueObjectsAccess.Meter.ValueInMeter(objInstance);
        }

        public override Meter FromDto(double dtoObject)
        {
            return ValueObjectsAccess.Meter.FromMeter(dtoObject);
        }
    }
}
