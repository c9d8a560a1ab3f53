/*
 * Tests how 090's comparators decide conditions: a comparator is looked up per value type, and
 * IsConditionTrue applies an operator to two operands. Most tests take the provider from a started
 * platform. One test builds the provider by hand over chosen editable type definitions, so its
 * generators make comparators for an enum and its list. The validator built over those definitions
 * throws, naming every type that lacks a comparator. Each test starts and disposes its own root,
 * in the same collection as the other platform starts.
 */
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Platform.Tests.Container;
using Galmeria.ValueObjectsComparison;

namespace Galmeria.Platform.Tests.Comparison;

// Editable type definitions that a test hands to 090's provider and validator.
internal sealed class TestEditableTypeDefinitions(params ITypeDefinition[] definitions) : IConcurrentEditableTypeDefinitionProvider
{
    /// <summary>
    /// Keeps the definitions as given, in order, with any duplicates.
    /// </summary>
    public IReadOnlyList<ITypeDefinition> TypeDefinitions { get; } = definitions;
}

[Collection("Platform start")]
public sealed class ComparatorsTests
{
    private static Length Meters(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(value));

    /// <summary>
    /// Fresh Guids with an empty context path make each id distinct, so a, b and c are three
    /// different elements.
    /// </summary>
    private static InstanceId NewInstanceId() =>
        new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())), new InstanceContextId(new ContextPath([])));

    private static IValueObjectComparator Comparator(IConcurrentValueObjectsComparatorsProvider provider, Type type)
    {
        // A type without a comparator fails the test here rather than handing a null comparator
        // on.
        Assert.True(provider.TryGetComparator(type, out var comparator));
        return comparator;
    }

    [Fact]
    public async Task LengthsColoursAndListsCompareWithTheirOperators()
    {
        // await using disposes the root and everything it started when the test ends.
        await using var root = ContainerTests.Start(new TestLogger());
        var provider = ContainerTests.Resolve<IConcurrentValueObjectsComparatorsProvider>(root.CreateLifetime());

        var lengths = Comparator(provider, typeof(Length));
        Assert.True(lengths.IsConditionTrue(ComparisonOperator.Greater, Meters(2.5), Meters(2)));
        Assert.False(lengths.IsConditionTrue(ComparisonOperator.Less, Meters(2.5), Meters(2)));
        // Within Length.Epsilon the two are equal, so neither is greater.
        Assert.True(lengths.IsConditionTrue(ComparisonOperator.Equal, Meters(2), Meters(2 + 1e-9)));
        // 2 + 1e-9 m against 2 m falls within the epsilon, so Greater is false while LessOrEqual
        // still holds.
        Assert.False(lengths.IsConditionTrue(ComparisonOperator.Greater, Meters(2 + 1e-9), Meters(2)));
        Assert.True(lengths.IsConditionTrue(ComparisonOperator.LessOrEqual, Meters(2 + 1e-9), Meters(2)));

        var colours = Comparator(provider, typeof(Color));
        // One channel differing by one is enough for NotEqual.
        Assert.True(colours.IsConditionTrue(ComparisonOperator.NotEqual, Color.FromSRgb(10, 20, 30, 255), Color.FromSRgb(10, 20, 31, 255)));
        Assert.True(colours.IsConditionTrue(ComparisonOperator.Equal, Color.FromSRgb(10, 20, 30, 255), Color.FromSRgb(10, 20, 30, 255)));
        // Colours have no order: an operator they don't support is false, not an error.
        Assert.False(colours.IsConditionTrue(ComparisonOperator.Greater, Color.FromSRgb(10, 20, 31, 255), Color.FromSRgb(10, 20, 30, 255)));
        // The blank operator, offered first for every type, holds for any operands.
        Assert.Equal(ComparisonOperator.NotSpecified, colours.SupportedOperators[0]);
        // NotSpecified is true even for two different colours.
        Assert.True(colours.IsConditionTrue(ComparisonOperator.NotSpecified, Color.FromSRgb(1, 2, 3, 255), Color.FromSRgb(4, 5, 6, 255)));

        var (a, b, c) = (NewInstanceId(), NewInstanceId(), NewInstanceId());
        var ids = Comparator(provider, typeof(IReadOnlyList<InstanceId>));
        // Arrays are passed as the other operand; they implement IReadOnlyList, so the list
        // comparator takes them.
        IReadOnlyList<InstanceId> abc = [a, b, c];
        // Lists of ids are equal as multisets (order ignored) and contain every element of a sub-list.
        Assert.True(ids.IsConditionTrue(ComparisonOperator.Equal, abc, new[] { c, a, b }));
        // Both lists have three elements, but a is counted twice and c is missing, so as multisets
        // they differ.
        Assert.False(ids.IsConditionTrue(ComparisonOperator.Equal, abc, new[] { a, a, b }));
        // {c, a} lies within {a, b, c}, whatever the order.
        Assert.True(ids.IsConditionTrue(ComparisonOperator.Contains, abc, new[] { c, a }));
        Assert.True(ids.IsConditionTrue(ComparisonOperator.NotContains, new[] { a, b }, new[] { c }));

        // Positions in a list are compared in order, each within Meter.Epsilon.
        var positions = Comparator(provider, typeof(IReadOnlyList<Position3D>));
        var p = new Position3D(ValueObjectsAccess.Meter.FromMeter(1), ValueObjectsAccess.Meter.FromMeter(2), ValueObjectsAccess.Meter.FromMeter(3));
        // Differs from p by 1e-9 m in Z only, within the epsilon.
        var q = new Position3D(ValueObjectsAccess.Meter.FromMeter(1), ValueObjectsAccess.Meter.FromMeter(2), ValueObjectsAccess.Meter.FromMeter(3 + 1e-9));
        Assert.True(positions.IsConditionTrue(ComparisonOperator.Equal, new[] { p, Position3D.Zero }, new[] { q, Position3D.Zero }));
        // The same two positions in swapped order are unequal, because lists of positions are
        // compared element by element in order.
        Assert.False(positions.IsConditionTrue(ComparisonOperator.Equal, new[] { p, Position3D.Zero }, new[] { Position3D.Zero, q }));

        // No comparator for SpaceVector: the lookup returns false and the out value is discarded.
        Assert.False(provider.TryGetComparator(typeof(SpaceVector), out _));
    }

    [Fact]
    public async Task EditableEnumsGetGeneratedComparatorsAndUncoveredTypesFailTheValidation()
    {
        await using var root = ContainerTests.Start(new TestLogger());
        var lifetime = root.CreateLifetime();
        var schema = ContainerTests.Resolve<IConcurrentTypeDefinitionSchema>(lifetime);
        var comparators = ContainerTests.Resolve<IReadOnlyList<IValueObjectComparator>>(lifetime);
        var generators = ContainerTests.Resolve<IReadOnlyList<IValueObjectsComparatorsGenerator>>(lifetime);
        var editable = new TestEditableTypeDefinitions(
            schema.GetTypeDefinition(typeof(FamilyLocation)),
            schema.GetTypeDefinition(typeof(IReadOnlyList<FamilyLocation>)),
            schema.GetTypeDefinition(typeof(Length)));

        // Built by hand over the editable definitions, so the generators add comparators for
        // FamilyLocation and its list next to the resolved ones.
        var provider = new ConcurrentValueObjectsComparatorsProvider(comparators, generators, editable);

        Assert.True(Comparator(provider, typeof(FamilyLocation)).IsConditionTrue(ComparisonOperator.NotEqual, FamilyLocation.Self, FamilyLocation.AnyLevel));
        var locations = Comparator(provider, typeof(IReadOnlyList<FamilyLocation>));
        Assert.True(locations.IsConditionTrue(ComparisonOperator.Contains, new[] { FamilyLocation.Self, FamilyLocation.AnyLevel }, new[] { FamilyLocation.AnyLevel }));
        // The check is that construction does not throw: every definition here has a comparator.
        _ = new ConcurrentValueObjectsComparatorsValidator(editable, provider);

        // Every defined type without a comparator is named at once.
        var uncovered = new TestEditableTypeDefinitions(
            schema.GetTypeDefinition(typeof(SpaceVector)),
            schema.GetTypeDefinition(typeof(Length)),
            schema.GetTypeDefinition(typeof(IReadOnlyList<Length>)));
        var error = Assert.Throws<ArgumentException>(() => new ConcurrentValueObjectsComparatorsValidator(uncovered, provider));
        // Type.ToString of a generic list embeds its element type's name inside brackets.
        Assert.Contains(typeof(SpaceVector).ToString(), error.Message);
        Assert.Contains(typeof(IReadOnlyList<Length>).ToString(), error.Message);
        // Checking for Length followed by a comma tells a bare Length entry apart from the name
        // inside the list's brackets, so Length, which has a comparator, must not be named.
        Assert.DoesNotContain(typeof(Length) + ",", error.Message);
    }

    [Fact]
    public async Task FlowPressurePairListsHoldUnderTheirOnlyOperator()
    {
        await using var root = ContainerTests.Start(new TestLogger());
        var pairs = Comparator(ContainerTests.Resolve<IConcurrentValueObjectsComparatorsProvider>(root.CreateLifetime()), typeof(IReadOnlyList<VolumetricFlowPressurePair>));

        IReadOnlyList<VolumetricFlowPressurePair> none = [];
        // Single throws unless exactly one operator is offered. Two empty lists satisfy that
        // operator.
        Assert.True(pairs.IsConditionTrue(pairs.SupportedOperators.Single(), none, none));
    }

    [Fact]
    public async Task OperandsOfAnotherTypeOrNullAreRejected()
    {
        await using var root = ContainerTests.Start(new TestLogger());
        var lengths = Comparator(ContainerTests.Resolve<IConcurrentValueObjectsComparatorsProvider>(root.CreateLifetime()), typeof(Length));

        // An operand of another type, here a double, fails with an InvalidCastException.
        Assert.Throws<InvalidCastException>(() => lengths.IsConditionTrue(ComparisonOperator.Equal, Meters(1), 1.0));
        // A null operand fails with an ArgumentException or a type derived from it.
        Assert.ThrowsAny<ArgumentException>(() => lengths.IsConditionTrue(ComparisonOperator.Equal, Meters(1), null!));
    }
}
