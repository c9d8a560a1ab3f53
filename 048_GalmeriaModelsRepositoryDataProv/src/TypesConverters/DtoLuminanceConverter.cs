/*
 * Stores a Luminance as a double in candelas per square meter, taken from its
 * CandelaPerSquareMeter component. When a DTO is read, the value is rebuilt through the unit
 * helper and then passed through Luminance.CreateOrThrow.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Lighting;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoLuminanceConverter : DtoConverter<Luminance, double>
    {
        public override double ToDto(Luminance objInstance)
        {
            return ValueObjectsAccess.CandelaPerSquareMeter.ValueInCandelaPerSquareMeter(objInstance.CandelaPerSquareMeter);
        }

        public override Luminance FromDto(double dtoObject)
        {
            return Luminance.CreateOrThrow(ValueObjectsAccess.CandelaPerSquareMeter.FromCandelaPerSquareMeter(dtoObject));
        }
    }
}
