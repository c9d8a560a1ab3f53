/*
 * Converts Speed to a Double through ValueObjectsAccess.MeterPerSecond and back. The incoming
 * number is rebuilt with Speed.CreateOrThrow, whose exception is not caught here.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoSpeedConverter : DtoConverter<Speed, Double>
    {
        public override Double ToDto(Speed objInstance)
        {
            return ValueObjectsAccess.MeterPerSecond.ValueInMeterPerSecond(objInstance.MeterPerSecond);
        }

        public override Speed FromDto(Double dtoObject)
        {
            return Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(dtoObject));
        }
    }
}
