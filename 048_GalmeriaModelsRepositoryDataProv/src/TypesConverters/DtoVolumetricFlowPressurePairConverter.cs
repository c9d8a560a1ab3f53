/*
 * Adapts DtoVolumetricFlowPressurePair to the DtoConverter contract. It rejects a null argument in
 * each direction and leaves unit conversion and validation to the DTO's constructor and
 * ToVolumetricFlowPressurePair.
 */
using Galmeria.HVAC.ValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoVolumetricFlowPressurePairConverter : DtoConverter<VolumetricFlowPressurePair, DtoVolumetricFlowPressurePair>
    {
        public override DtoVolumetricFlowPressurePair ToDto(VolumetricFlowPressurePair objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
            return new DtoVolumetricFlowPressurePair(objInstance);
        }

        public override VolumetricFlowPressurePair FromDto(DtoVolumetricFlowPressurePair dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
            return dtoObject.ToVolumetricFlowPressurePair();
        }
    }
}
