/*
 * Checks distance, angle and temperature value objects: unit conversions, rejection of NaN and of
 * values below absolute zero, and equality and ordering by the underlying SI value.
 */
using Galmeria.ValueObjects.Common;

namespace Galmeria.Platform.Tests.Foundation;

public class ValueObjectsTests
{
    [Fact]
    public void Distance_ConvertsBetweenUnits()
    {
        Assert.Equal(304.8, Distance.FromFt(1).GetValueInMm().Value, 9);
        Assert.Equal(1, Distance.FromMm(304.8).GetValueInFt().Value, 9);
        Assert.Equal(2.5, Distance.FromCm(250).GetValueInM().Value, 9);
        Assert.Equal(90, Angle.FromDegrees(90).GetValueInDegrees().Value, 9);
    }

    [Fact]
    public void Temperature_UsesOffset273_AndRejectsBelowAbsoluteZero()
    {
        // The Celsius-to-Kelvin offset is exactly 273 here, so 0 °C reads 273 K and -274 °C lies
        // below zero kelvin.
        Assert.Equal(273, Temperature.FromC(0).GetValueInK().Value);
        Assert.Equal(-273, Temperature.FromK(0).GetValueInC().Value);
        Assert.Throws<ArgumentOutOfRangeException>(() => Temperature.FromC(-274));
    }

    [Fact]
    public void Values_RejectNaN_AndCompareBySiValue()
    {
        Assert.Throws<ArgumentOutOfRangeException>(() => Distance.FromM(double.NaN));
        Assert.True(Distance.FromMm(1000) == Distance.FromM(1));
        // 1 m and 1.0005 m differ by 0.5 mm, which is within the 1 mm tolerance passed in.
        Assert.True(Distance.FromM(1).Equals(Distance.FromM(1.0005), Distance.FromMm(1)));
        Assert.True(Distance.FromM(2) > Distance.FromM(1));
    }
}
