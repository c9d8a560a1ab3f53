/*
 * Adapts DtoSpeedColorPair to the DtoConverter contract. It rejects null in both directions, then
 * delegates to the DTO's constructor or to ToSpeedPressurePair, which returns a SpeedColorPair.
 */
using Galmeria.HVAC.ValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoSpeedColorPairConverter : DtoConverter<SpeedColorPair, DtoSpeedColorPair>
    {
        public override DtoSpeedColorPair ToDto(SpeedColorPair objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoSpeedColorPair(objInstance);
        }

        public override SpeedColorPair FromDto(DtoSpeedColorPair dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToSpeedPressurePair();
        }
    }
}
