/*
 * Stores a Distance as its value in meters and reads it back through Distance.CreateOrThrow, so a
 * read value passes Distance's own creation checks.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoDistanceConverter : DtoConverter<Distance, double>
    {
        public override double ToDto(Distance objInstance)
        {
            return ValueObjectsAccess.Meter.ValueInMeter(objInstance.Meter);
        }

        public override Distance FromDto(double dtoObject)
        {
            return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(dtoObject));
        }
    }
}
