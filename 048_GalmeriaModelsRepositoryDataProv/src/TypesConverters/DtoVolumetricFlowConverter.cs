/*
 * Converts VolumetricFlow to a Double through ValueObjectsAccess.CubicMeterPerSecond and back. The
 * stored number is rebuilt with VolumetricFlow.CreateOrThrow, and any exception from it is not
 * caught here.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.HVAC;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    internal sealed class DtoVolumetricFlowConverter : DtoConverter<VolumetricFlow, Double>
    {
        public override Double ToDto(VolumetricFlow objInstance)
        {
            return ValueObjectsAccess.CubicMeterPerSecond.ValueInCubicMeterPerSecond(objInstance.CubicMeterPerSecond);
        }

        public override VolumetricFlow FromDto(Double dtoObject)
        {
            return VolumetricFlow.CreateOrThrow(ValueObjectsAccess.CubicMeterPerSecond.FromCubicMeterPerSecond(dtoObject));
        }
    }
}
