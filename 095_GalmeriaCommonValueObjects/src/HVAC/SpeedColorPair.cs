using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;

namespace Galmeria.HVAC.ValueObjects;

/// <summary>
/// A speed and the colour it is shown with.
/// </summary>
public sealed record SpeedColorPair(Speed Speed, Color Color);
