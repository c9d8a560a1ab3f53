using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.HVAC.ValueObjects;

/// <summary>
/// A speed and the pressure at that speed.
/// </summary>
public sealed record SpeedPressurePair(Speed Speed, Pressure Pressure);
