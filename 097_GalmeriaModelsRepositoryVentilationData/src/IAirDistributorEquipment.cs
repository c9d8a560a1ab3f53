using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.VentilationData;

/// <summary>
/// Equipment that distributes air into a room (a grille or a diffuser).
/// </summary>
[PredefinedFamily("{3E6B9D40-C5A2-4F71-B8D9-06A4E1C7F25B}", "AirDistributorEquipment")]
public interface IAirDistributorEquipment : ISingleFamilyFacade
{
}
