using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.VentilationData;

/// <summary>
/// The entry of a ventilation system: the equipment where the air enters the system.
/// </summary>
[PredefinedFamily("{A8D3F26C-71B5-4E09-8C4A-E2956B1D7F30}", "SystemEnterVentilationEquipment")]
public interface ISystemEnterVentilationEquipment : ISingleFamilyFacade
{
    /// <summary>
    /// The colours in which the system's air velocities are shown, by speed in ascending order.
    /// </summary>
    [FamilyProperty(nameof(ColorTable), "VelocityColorTable", "Ventilation")]
    IReadOnlyList<SpeedColorPair> ColorTable { get; }
}
