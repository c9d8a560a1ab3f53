using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.VentilationData;

/// <summary>
/// Duct-like ventilation equipment laid along a line; its wall roughness enters the pressure-loss calculation.
/// </summary>
[PredefinedFamily("{5C0E7B1A-2F4D-4B8E-9A61-3D7F0C2B8E14}", "LinearVentilationEquipment")]
public interface ILinearVentilationEquipment : ISingleFamilyFacade
{
    /// <summary>
    /// Absolute roughness of the inner wall.
    /// </summary>
    [FamilyProperty(nameof(AbsoluteRoughness), "AbsoluteRoughness", "Ventilation")]
    Length AbsoluteRoughness { get; }
}
