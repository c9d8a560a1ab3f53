/*
 * Tests the predefined-family facades of the basic-data assembly without starting the platform.
 * Private records stand in for the facade implementations the generator builds. Reflection over
 * the facade interfaces' attributes checks each facade's family, its resource keys and the
 * comparer its attribute names. The last two tests cover the rectangle profile contour's vertices
 * and the corners of a connection point's section.
 */
using System.Reflection;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ResourceHelpers;

namespace Galmeria.Platform.Tests.BasicData;

public sealed class BasicDataTests
{
    // What the facade implementation generator builds over a family: the facade interface with values.
    private sealed record SystemFacade(FamilyId FamilyId, string Name, Color HighlightColor) : ISystem;

    /// <summary>
    /// Its list property lets a test exercise the comparer's handling of lists; with copies keep
    /// the FamilyId, so only the list differs.
    /// </summary>
    private sealed record HiddenSystemsFacade(FamilyId FamilyId, IReadOnlyList<RepositoryObjectId> HiddenSystemIds)
        : IVisibleSystemsSelection;

    private static readonly Color Red = Color.FromSRgb(255, 0, 0, 255);

    /// <summary>
    /// Every call draws two new Guids, so two facades built with it never share a FamilyId.
    /// </summary>
    private static RepositoryObjectId NewObjectId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    private static Meter M(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static double InMeters(Meter value) => ValueObjectsAccess.Meter.ValueInMeter(value);

    /// <summary>
    /// The two Every tests go through this, so a facade interface added to the assembly with the
    /// attribute is checked without being listed here.
    /// </summary>
    private static IEnumerable<Type> Facades() => typeof(ISystem).Assembly.GetTypes()
        .Where(t => t.IsInterface && t.GetCustomAttribute<PredefinedFamilyAttribute>() is not null);

    // The generator's call: the comparer named by the facade's attribute, its public static Equals.
    private static bool CompareThroughFacadeComparer<TFacade>(TFacade a, TFacade b) =>
        (bool)typeof(TFacade).GetCustomAttribute<FacadeComparerAttribute>()!.ComparerType
            .GetMethod("Equals", BindingFlags.Static | BindingFlags.Public)!.Invoke(null, [a, b])!;

    [Fact]
    public void PredefinedFamilyFacadeGivesItsFamilyAndPropertyDescriptions()
    {
        var familyId = new FamilyId(NewObjectId());
        var facade = new SystemFacade(familyId, "Supply", Red);

        // The facade type reported is the interface, ISystem, not the record that implements it.
        Assert.Equal(typeof(ISystem), facade.GetPredefinedFamilyFacadeType());
        var presence = facade.AsPresence();
        Assert.Equal(familyId, presence.Id);
        // Pins the facade id in the attribute: changing that Guid fails this test.
        Assert.Equal(new FamilyFacadeId(new Guid("2E2552AF-4D0C-4106-92BD-02828B90D18D")),
            typeof(ISystem).GetCustomAttribute<PredefinedFamilyAttribute>()!.FacadeId);

        // The property description reads the name and the category from the facade assembly's resources.
        var name = typeof(ISystem).GetProperty(nameof(ISystem.Name))!;
        var attribute = name.GetCustomAttribute<FamilyPropertyAttribute>()!;
        var resources = new ConcurrentResourceManagerProvider().Provide(name);
        // The attribute holds resource keys, not shown text; GetString turns the keys into the
        // text a user sees.
        Assert.Equal("System name", resources.GetString(attribute.PropertyName));
        Assert.Equal("System", resources.GetString(attribute.CategoryName));
        Assert.Equal(PropertyEditMode.Dynamic, attribute.EditMode);
        // Read through the interface, the property the attribute sits on returns the record's
        // value.
        Assert.Equal("Supply", ((ISystem)facade).Name);
    }

    [Fact]
    public void LinearVolumeProfileSidesAreShownUnderTheirOwnNames()
    {
        // The shown name is the resource text under the attribute's property name.
        string ShownName(string property)
        {
            var info = typeof(ILinearVolume).GetProperty(property)!;
            return new ConcurrentResourceManagerProvider().Provide(info).GetString(info.GetCustomAttribute<FamilyPropertyAttribute>()!.PropertyName)!;
        }

        // The In and Out prefixes of the property names do not reach the shown text: both sides
        // read plain Width and Height.
        Assert.Equal("Width", ShownName(nameof(ILinearVolume.InWidth)));
        Assert.Equal("Height", ShownName(nameof(ILinearVolume.OutHeight)));
    }

    [Fact]
    public void FacadeComparerFindsEqualAndDifferentFacades()
    {
        var supply = new SystemFacade(new FamilyId(NewObjectId()), "Supply", Red);

        // Equal although each facade got its own FamilyId, so the family id is not among the
        // values the comparer compares.
        Assert.True(CompareThroughFacadeComparer<ISystem>(supply, new SystemFacade(new FamilyId(NewObjectId()), "Supply", Red)));
        // A with copy changes one property and keeps the rest, so each false here comes from that
        // one property alone.
        Assert.False(CompareThroughFacadeComparer<ISystem>(supply, supply with { Name = "Exhaust" }));
        Assert.False(CompareThroughFacadeComparer<ISystem>(supply, supply with { HighlightColor = Color.FromSRgb(0, 0, 255, 255) }));
        // Called directly with a null second facade, the comparer returns false rather than
        // throwing.
        Assert.False(SystemEqualityComparer.Equals(supply, null));
    }

    [Fact]
    public void ListPropertiesAreComparedByContent()
    {
        var first = NewObjectId();
        var second = NewObjectId();
        var facade = new HiddenSystemsFacade(new FamilyId(NewObjectId()), new List<RepositoryObjectId> { first, second });

        // A new list with the same elements in the same order counts as equal, so the lists are
        // compared by content, not by reference.
        Assert.True(VisibleSystemsSelectionEqualityComparer.Equals(facade, facade with { HiddenSystemIds = [first, second] }));
        // The same two ids reversed are unequal: the content is compared in order.
        Assert.False(VisibleSystemsSelectionEqualityComparer.Equals(facade, facade with { HiddenSystemIds = [second, first] }));
        Assert.False(VisibleSystemsSelectionEqualityComparer.Equals(facade, facade with { HiddenSystemIds = [first] }));
    }

    [Fact]
    public void EveryFacadePropertyNameAndCategoryIsInTheResources()
    {
        var resources = new ConcurrentResourceManagerProvider();
        // On an interface, GetProperties returns only the members it declares, so the properties
        // of every inherited interface are added. Each missing key is recorded as Type.Property:
        // key, and one failure lists all of them.
        var missing = Facades()
            .SelectMany(facade => facade.GetProperties().Concat(facade.GetInterfaces().SelectMany(i => i.GetProperties())))
            .Select(property => (property, attribute: property.GetCustomAttribute<FamilyPropertyAttribute>()))
            .Where(p => p.attribute is not null)
            .SelectMany(p => new[] { p.attribute!.PropertyName, p.attribute.CategoryName }
                .Where(key => resources.Provide(p.property).GetString(key) is null)
                .Select(key => $"{p.property.DeclaringType!.Name}.{p.property.Name}: {key}"))
            .ToList();

        Assert.Empty(missing);
    }

    [Fact]
    public void EveryFacadeComparerTakesTwoFacadesOfItsInterface()
    {
        // Facades whose attribute names no comparer are skipped.
        foreach (var facade in Facades().Where(f => f.GetCustomAttribute<FacadeComparerAttribute>() is not null))
        {
            var equals = facade.GetCustomAttribute<FacadeComparerAttribute>()!.ComparerType
                .GetMethod("Equals", BindingFlags.Static | BindingFlags.Public);

            Assert.NotNull(equals);
            // Every parameter must be the facade interface itself, so the generator's Invoke with
            // two facades binds to it.
            Assert.All(equals!.GetParameters(), p => Assert.Equal(facade, p.ParameterType));
        }
    }

    [Fact]
    public void NamedParameterAndGroupNamesAreTheResourceKeys()
    {
        var attribute = typeof(IBlanketObject).GetProperty(nameof(IBlanketObject.HiddenObjectId))!
            .GetCustomAttribute<FamilyPropertyAttribute>()!;

        // The property id and the resource key differ; the name and the category share one key.
        Assert.Equal("HiddenModelObject", attribute.PropertyId);
        Assert.Equal("HiddenObject", attribute.PropertyName);
        Assert.Equal("HiddenObject", attribute.CategoryName);
        // EditMode None keeps the property out of sight; the facades' other modes are visible.
        Assert.True(attribute.EditMode.IsHidden());
        Assert.True(PropertyEditMode.OwnerObject.IsVisible());
    }

    [Fact]
    public void RectangleProfileSidesGetTheirInterpolationPoints()
    {
        // With lengths 2 and 1 the corners lie at Y ±1 and X ±0.5.
        var vertices = ProfileContour.Create(PipeProfileType.Rect, Length.CreateOrThrow(M(2)), Length.CreateOrThrow(M(1)), 8).Vertices;

        // Two segments per side: the four corners and a midpoint on each side, none repeated.
        Assert.Equal(8, vertices.Count);
        // Vertex 0 lies on the side X = 0.5, and vertex 1 at (0.5, 0) is that side's midpoint.
        Assert.Equal(0.5, InMeters(vertices[0].X), 9);
        Assert.Equal(0.0, InMeters(vertices[1].Y), 9);
        Assert.Equal(0.5, InMeters(vertices[1].X), 9);
        // Eight distinct vertices: the contour does not close by repeating its first vertex.
        Assert.Equal(8, vertices.Distinct().Count());
    }

    [Fact]
    public void TraceAxisPositionIsACornerOfTheSection()
    {
        var connection = new ConnectionPointParameters(TransformationMatrix.Identity, PipeProfileType.Rect,
            Length.CreateOrThrow(M(2)), Length.CreateOrThrow(M(1)), 0);

        var topLeft = connection.GetTraceAxisPosition(TraceAxisKind.TopLeft);
        var bottomRight = connection.GetTraceAxisPosition(TraceAxisKind.BottomRight);

        // Each corner is half of each length away from the centre: (+0.5, +1) for TopLeft and the
        // mirror point (-0.5, -1) for BottomRight.
        Assert.Equal((0.5, 1.0), (InMeters(topLeft.X), InMeters(topLeft.Y)));
        Assert.Equal((-0.5, -1.0), (InMeters(bottomRight.X), InMeters(bottomRight.Y)));
        // MiddleCenter is the connection's own position, not an offset from it.
        Assert.Equal(connection.Position, connection.GetTraceAxisPosition(TraceAxisKind.MiddleCenter));
    }
}
