/*
 * Converts Weight to and from a plain double in kilograms, going through the kilogram accessor in
 * ValueObjectsAccess both ways.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoWeightConverter : DtoConverter<Weight, double>
    {
        public override double ToDto(Weight objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));


            return ValueObjectsAccess.Kilogram.ValueInKilogram(objInstance.Kilogram);
        }

        public override Weight FromDto(double dtoObject)
        {
            // The double is turned back into a kilogram quantity first, and Weight.CreateOrThrow
            // then builds the result from it.
            return Weight.CreateOrThrow(ValueObjectsAccess.Kilogram.FromKilogram(dtoObject));
        }
    }
}
