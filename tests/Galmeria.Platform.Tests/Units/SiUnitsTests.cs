/*
 * Checks the unit value objects reached through ValueObjectsAccess: unit conversions, arithmetic
 * that yields new quantities, comparisons with and without an epsilon, and the rejection of
 * invalid input by the throwing factories and the Try factories.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Platform.Tests.Units;

public class SiUnitsTests
{
    [Fact]
    public void Quantities_convert_through_access_and_combine()
    {
        var length = ValueObjectsAccess.Meter.FromMillimeter(1500);
        // 1500 mm is 1.5 m; divided by 0.5 s that is 3 m/s, or 10.8 km/h; squared it is 2.25 m²,
        // or 2.25e6 mm².
        var speed = length / ValueObjectsAccess.Second.FromSecond(0.5);

        Assert.Equal(1.5, ValueObjectsAccess.Meter.ValueInMeter(length));
        Assert.Equal(10.8, ValueObjectsAccess.MeterPerSecond.ValueInKilometerPerHour(speed), 9);
        Assert.Equal(2.25e6, ValueObjectsAccess.SquareMeter.ValueInSquareMillimeter(length * length), 6);
        Assert.Equal(180.0, ValueObjectsAccess.Radian.ValueInDegree(ValueObjectsAccess.Radian.FromRadian(Math.PI)), 9);
        Assert.Equal(25.0, ValueObjectsAccess.Kelvin.ValueInCelsius(ValueObjectsAccess.Kelvin.FromCelsius(25)), 9);
    }

    [Fact]
    public void Epsilon_comparisons_ignore_gaps_within_epsilon()
    {
        var a = ValueObjectsAccess.Meter.FromMeter(1.0);
        var b = ValueObjectsAccess.Meter.FromMeter(1.00005);

        // A gap of 0.00005 m breaks exact equality but lies within Meter.Epsilon, while a gap of
        // 0.001 m goes beyond it.
        Assert.False(a.Equals(b));
        Assert.True(a.Equals(b, Meter.Epsilon));
        Assert.False(a.LessThan(b, Meter.Epsilon));
        Assert.False(b.GreaterThan(a, Meter.Epsilon));
        Assert.True(a.LessThan(ValueObjectsAccess.Meter.FromMeter(1.001), Meter.Epsilon));
    }

    [Fact]
    public void Invalid_values_are_rejected()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => ValueObjectsAccess.PositiveScalar.CreateOrThrow(-1));
        Assert.Throws<ArgumentOutOfRangeException>(() => ValueObjectsAccess.Meter.FromMeter(double.NaN));
        Assert.Throws<ArgumentNullException>(() => ValueObjectsAccess.Radian.ValueInDegree(null));
    }

    [Fact]
    public void TryCreate_returns_false_for_values_the_constructor_rejects()
    {
        // 1e-6 is above zero yet is refused as positive, and 1.000005, just over one, is refused
        // for the zero-to-one range.
        Assert.False(ValueObjectsAccess.PositiveScalar.TryCreate(1e-6, out _));
        Assert.False(ValueObjectsAccess.ZeroToOneScalar.TryCreate(1.000005, out _));
        Assert.True(ValueObjectsAccess.ZeroToOneScalar.TryCreate(0.5, out _));
    }
}
