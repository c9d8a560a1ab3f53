/*
 * Stores a ZeroToOneScalar as its double value and rebuilds it from that double.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoZeroToOneScalarConverter : DtoConverter<ZeroToOneScalar, double>
    {
        public override double ToDto(ZeroToOneScalar objInstance)
        {
            // The explicit conversion operator on ZeroToOneScalar yields the stored number.
            return (double)objInstance;
        }

        public override ZeroToOneScalar FromDto(double dtoObject)
        {
            // Reading uses the accessor's CreateOrThrow factory rather than a cast.
            return ValueObjectsAccess.ZeroToOneScalar.CreateOrThrow(dtoObject);
        }
    }
}
