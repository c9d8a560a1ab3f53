using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;

namespace Galmeria.HVAC.ValueObjects;

/// <summary>
/// The colour table that air-velocity display starts with: each speed, in ascending order, and the colour of the
/// velocities from it up to the next one (blue for still air, red for 8 m/s and faster).
/// </summary>
public static class ColorTableDefaultValueProvider
{
    public static IReadOnlyList<SpeedColorPair> DefaultTable { get; } = Array.AsReadOnly(new[]
    {
        Pair(0, 0, 0, 255),
        Pair(2, 0, 192, 0),
        Pair(4, 255, 255, 0),
        Pair(6, 255, 128, 0),
        Pair(8, 255, 0, 0),
    });

    private static SpeedColorPair Pair(double meterPerSecond, byte red, byte green, byte blue) =>
        new(Speed.CreateOrThrow(ValueObjectsAccess.MeterPerSecond.FromMeterPerSecond(meterPerSecond)),
            Color.FromSRgb(red, green, blue, alpha: 255));
}
