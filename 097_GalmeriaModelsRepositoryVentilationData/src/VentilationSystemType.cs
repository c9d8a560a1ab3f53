namespace Galmeria.ModelsRepository.VentilationData;

/// <summary>
/// The direction in which a ventilation system moves the air.
/// </summary>
public enum VentilationSystemType
{
    Supply,
    Exhaust,
}
