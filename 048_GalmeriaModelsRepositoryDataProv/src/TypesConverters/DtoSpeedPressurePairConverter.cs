/*
 * Adapts DtoSpeedPressurePair to the DtoConverter contract. Both directions reject null, then hand
 * off to the DTO's constructor or to ToSpeedPressurePair, where unit conversion and validation
 * happen.
 */
using Galmeria.HVAC.ValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoSpeedPressurePairConverter : DtoConverter<SpeedPressurePair, DtoSpeedPressurePair>
    {
        public override DtoSpeedPressurePair ToDto(SpeedPressurePair objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoSpeedPressurePair(objInstance);
        }

        public override SpeedPressurePair FromDto(DtoSpeedPressurePair dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToSpeedPressurePair();
        }
    }
}
