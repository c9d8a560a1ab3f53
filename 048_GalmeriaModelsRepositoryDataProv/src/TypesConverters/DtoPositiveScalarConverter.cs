/*
 * Stores a PositiveScalar as a double through its explicit cast. When a DTO is read, the number
 * goes through ValueObjectsAccess.PositiveScalar.CreateOrThrow, so that helper decides which
 * values are accepted.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoPositiveScalarConverter : DtoConverter<PositiveScalar, double>
    {
        public override double ToDto(PositiveScalar objInstance)
        {
            return (double)objInstance;
        }

        public override PositiveScalar FromDto(double dtoObject)
        {
            return ValueObjectsAccess.PositiveScalar.CreateOrThrow(dtoObject);
        }
    }
}
