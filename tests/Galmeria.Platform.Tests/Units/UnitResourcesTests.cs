/*
 * Checks that localized texts resolve: an enum value maps to its display name, and a generated
 * format resource places its three arguments into its text.
 */
using Galmeria.Localization;
using Galmeria.ObjectsClassification;
using Galmeria.ValueObjectsFormat.Resources;

namespace Galmeria.Platform.Tests.Units;

public class UnitResourcesTests
{
    [Fact]
    public void Classification_gets_its_localized_name()
    {
        Assert.Equal("Stair flight", new ConcurrentLocalizedEnumConverter<Classification>().Convert(Classification.StairFlight));
    }

    [Fact]
    public void Format_resource_fills_its_named_arguments()
    {
        Assert.Equal("X: 1, Y: 2, Z: 3", Strings.Vector3Values(1, 2, 3));
    }
}
