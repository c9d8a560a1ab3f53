/*
 * Stores a Length as a double in meters by reading its Meter component. On the way back, the meter
 * value is rebuilt and passed through Length.CreateOrThrow, so any check Length makes applies when
 * a DTO is read.
 */
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoLengthConverter : DtoConverter<Length, double>
    {
        public override double ToDto(Length objInstance)
        {
            ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return ValueObjectsAccess.Meter.ValueInMeter(objInstance.Meter);
        }

        public override Length FromDto(double dtoObject)
        {
            return Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(dtoObject));
        }
    }
}
