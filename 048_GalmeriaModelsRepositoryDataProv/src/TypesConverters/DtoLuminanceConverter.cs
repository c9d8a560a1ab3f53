using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Lighting;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary>
    /// Stores luminance in candela per square meter; reading back throws through
    /// Luminance.CreateOrThrow on invalid values.
    /// </summary>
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
