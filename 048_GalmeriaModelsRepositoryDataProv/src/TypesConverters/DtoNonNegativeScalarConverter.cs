/*
 * Stores a NonNegativeScalar as a double through its explicit cast. When a DTO is read, the number
 * goes through ValueObjectsAccess.NonNegativeScalar.CreateOrThrow, so that helper decides which
 * values are accepted.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoNonNegativeScalarConverter : DtoConverter<NonNegativeScalar, double>
    {
        public override double ToDto(NonNegativeScalar objInstance)
        {
            return (double)objInstance;
        }

        public override NonNegativeScalar FromDto(double dtoObject)
        {
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(dtoObject);
        }
    }
}
