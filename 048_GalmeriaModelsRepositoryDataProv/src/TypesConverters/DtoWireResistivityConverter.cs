/*
 * Converts WireResistivity to and from a plain double, using the OhmPerMeter accessor in
 * ValueObjectsAccess for both directions.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoWireResistivityConverter : DtoConverter<WireResistivity, double>
    {
        public override double ToDto(WireResistivity objInstance)
        {
            return ValueObjectsAccess.OhmPerMeter.ValueInOhmPerMeter(objInstance.OhmPerMeter);
        }

        public override WireResistivity FromDto(double dtoObject)
        {
            // The double is read back through FromOhmPerMeter, and the quantity is then handed to
            // WireResistivity.CreateOrThrow.
            return WireResistivity.CreateOrThrow(ValueObjectsAccess.OhmPerMeter.FromOhmPerMeter(dtoObject));
        }
    }
}
