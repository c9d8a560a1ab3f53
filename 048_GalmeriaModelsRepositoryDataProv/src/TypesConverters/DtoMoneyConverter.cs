/*
 * Stores Money as a decimal in conventional units, read from its ConventionalUnits component,
 * rather than as a double. When a DTO is read, the decimal is rebuilt and passed through
 * Money.CreateOrThrow.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoMoneyConverter : DtoConverter<Money, decimal>
    {
        public override decimal ToDto(Money objInstance)
        {
            return ValueObjectsAccess.ConventionalUnits.ValueInConventionalUnits(objInstance.ConventionalUnits);
        }

        public override Money FromDto(decimal dtoObject)
        {
            return Money.CreateOrThrow(ValueObjectsAccess.ConventionalUnits.FromConventionalUnits(dtoObject));
        }
    }
}
