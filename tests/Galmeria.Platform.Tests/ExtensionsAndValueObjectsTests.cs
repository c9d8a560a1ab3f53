/*
 * Checks an order-insensitive sequence comparison that counts null elements, and power-density
 * conversion between square feet and square metres both ways.
 */
using Galmeria.Extensions;
using Galmeria.ValueObjects.Electricity;

namespace Galmeria.Platform.Tests;

public class ExtensionsAndValueObjectsTests
{
    [Fact]
    public void SequenceContainsSameElements_WithNullElements_ComparesThem()
    {
        Assert.True(new[] { "a", null, "b" }.SequenceContainsSameElements(new[] { null, "b", "a" }));
        Assert.False(new[] { "a", null }.SequenceContainsSameElements(new[] { "a", "b" }));
    }

    [Fact]
    public void SpecificPower_ConvertsWattsPerSquareFoot()
    {
        // One W/ft² reads as 10.7639 W/m², the number of square feet in a square metre, and the
        // reverse conversion gives back 1.
        Assert.Equal(10.7639, SpecificPower.FromWattsPerSquareFeet(1).GetValueInWattsPerSquareMeter().Value, 9);
        Assert.Equal(1, SpecificPower.FromWattsPerSquareMeter(10.7639).GetValueInWattsPerSquareFeet().Value, 9);
    }
}
