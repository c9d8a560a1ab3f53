/*
 * Exercises foundation extension helpers: dependency-first topological ordering with optional
 * cycle detection, epsilon-tolerant comparisons, parsing that accepts a comma or a dot, pairing of
 * sequences, and reflection helpers over collection and delegate types. Each test pins an edge
 * case callers rely on, such as an empty string parsing to zero or strings not counting as
 * collections.
 */
using Galmeria.Extensions;

namespace Galmeria.Platform.Tests.Foundation;

public class ExtensionsTests
{
    [Fact]
    public void TopologicalSort_PutsDependenciesBeforeDependents()
    {
        var deps = new Dictionary<string, string[]> { ["app"] = ["lib", "log"], ["lib"] = ["log"], ["log"] = [] };

        // Only "app" is given as a root; the rest comes in through the selector, and "log", shared
        // by both, appears once, ahead of both dependents.
        var sorted = new[] { "app" }.TopologicalSort(x => deps[x]).ToList();

        Assert.Equal(["log", "lib", "app"], sorted);
    }

    [Fact]
    public void TopologicalSort_Cycle_ThrowsOnlyWhenAsked()
    {
        var deps = new Dictionary<int, int[]> { [1] = [2], [2] = [1] };

        // By default the cycle 1→2→1 is cut where it closes, giving 2 then 1; only throwOnCycle
        // turns the cycle into an exception.
        Assert.Equal([2, 1], new[] { 1 }.TopologicalSort(x => deps[x]).ToList());
        Assert.Throws<Exception>(() => new[] { 1 }.TopologicalSort(x => deps[x], throwOnCycle: true).ToList());
    }

    [Fact]
    public void EpsilonComparisons_TreatCloseValuesAsEqual()
    {
        Assert.True(1.0.EqualsWithEpsilon(1.000001));
        // A difference of 0.000001 falls inside the tolerance, so Less is false, while 0.001 falls
        // outside it.
        Assert.False(1.0.Less(1.000001));
        Assert.True(1.0.Less(1.001));
        Assert.Equal(1, 1.001.CompareWithEpsilon(1.0));
        Assert.Equal(-1, double.NaN.CompareWithEpsilon(0));
        Assert.True(0.000001m.IsZero());
        Assert.False(0.001m.IsZero());
    }

    [Fact]
    public void DoubleParser_AcceptsDotOrComma_AndWritesComma()
    {
        Assert.Equal(1.5, DoubleParser.Parse("1.5"));
        Assert.Equal(1.5, DoubleParser.Parse("1,5"));
        Assert.True(DoubleParser.TryParse("", out var zero));
        Assert.Equal(0, zero);
        Assert.False(DoubleParser.TryParse("abc", out _));
        Assert.Equal("2,25", 2.25.ToInvariantString());
    }

    [Fact]
    public void GroupPairs_OddCount_Throws()
    {
        Assert.Equal([(1, 2), (3, 4)], new[] { 1, 2, 3, 4 }.GroupPairs().ToList());
        Assert.Throws<ArgumentException>(() => new[] { 1, 2, 3 }.GroupPairs().ToList());
    }

    [Fact]
    public void TypeExtensions_UnwrapCollectionsButNotStrings()
    {
        Assert.False(typeof(string).IsEnumerableExceptingString());
        Assert.True(typeof(System.Collections.ArrayList).IsEnumerableExceptingString());
        Assert.True(typeof(string).IsIEnumerable());
        Assert.Equal(typeof(Func<int>), typeof(IReadOnlyList<Func<int>>).GetCollectionSubType());
        Assert.Equal(typeof(int), typeof(Func<int>).GetDelegateReturnType());
        Assert.True(typeof(List<int>).IsGenericList());
        Assert.False(typeof(IList<int>).IsGenericList());
        Assert.True(typeof(KeyValuePair<int, int>).HasConstructor([typeof(int), typeof(int)]));
    }
}
