/*
 * Stores a LinearWeight as a double in kilograms per meter, taken from its KilogramPerMeter
 * component. When a DTO is read, the value is wrapped again and passed through
 * LinearWeight.CreateOrThrow, so LinearWeight's own checks apply.
 */
using Guard;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoLinearWeightConverter : DtoConverter<LinearWeight, double>
    {
        public override double ToDto(LinearWeight objInstance)
        {
            ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return ValueObjectsAccess.KilogramPerMeter.ValueInKilogramPerMeter(objInstance.KilogramPerMeter);
        }

        public override LinearWeight FromDto(double dtoObject)
        {
            return LinearWeight.CreateOrThrow(ValueObjectsAccess.KilogramPerMeter.FromKilogramPerMeter(dtoObject));
        }
    }
}
