/*
 * Covers builders that produce constant lists, dictionaries and sets, and the ToConstantSet and
 * ToConstantDictionary conversions. MoveToConstant consumes a builder, which then rejects further
 * writes. A comparer given to a dictionary is kept, so keys that differ only by case are treated
 * as the same key.
 */
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Platform.Tests.Foundation;

public class WriteProtectedTests
{
    [Fact]
    public void Builders_MakeConstantList_Dictionary_Set()
    {
        var listBuilder = ConstantList.CreateBuilder<int>();
        listBuilder.Add(3);
        listBuilder.Add(1);
        ConstantList<int> list = listBuilder.MoveToConstant();
        // The list keeps insertion order, 3 then 1, with no sorting.
        Assert.Equal([3, 1], list.ToArray());

        var dictionaryBuilder = ConstantDictionary.CreateBuilder<string, int>(StringComparer.OrdinalIgnoreCase);
        dictionaryBuilder.Add("One", 1);
        ConstantDictionary<string, int> dictionary = dictionaryBuilder.MoveToConstant();
        Assert.Equal(1, dictionary["ONE"]);
        Assert.Equal(1, dictionary.Count);

        var setBuilder = ConstantSet.CreateBuilder<int>();
        setBuilder.Add(2);
        // The second 2 is dropped, leaving a count of one.
        setBuilder.Add(2);
        ConstantSet<int> set = setBuilder.MoveToConstant();
        Assert.Equal(1, set.Count);
        Assert.True(set.Contains(2));
    }

    [Fact]
    public void Builder_IsOneShot()
    {
        var builder = ConstantDictionary.CreateBuilder<int, int>();
        builder.MoveToConstant();
        Assert.Throws<InvalidOperationException>(() => builder.Add(1, 1));
    }

    [Fact]
    public void DefaultConstantListIsNotEmptyButInvalid()
    {
        // IsEmpty is false for default and true only for Empty, so the two are not
        // interchangeable.
        Assert.False(default(ConstantList<int>).IsEmpty);
        Assert.True(ConstantList<int>.Empty.IsEmpty);
    }

    [Fact]
    public void ToConstantSet_CollapsesDuplicates_AlsoFromReadOnlyList()
    {
        // Keys are projected first: "a" and "A" both become "a", leaving {a, b}.
        Assert.Equal(2, new[] { "a", "A", "b" }.ToConstantSet(s => s.ToLowerInvariant()).Count);

        ReadOnlyList<int> readOnly = ConstantList.Create(1, 2, 3, 4);
        // The parities of 1 to 4 are 1, 0, 1, 0, which collapse to {0, 1}.
        var parity = readOnly.ToConstantSet(i => i % 2);
        Assert.True(parity.SetEquals([0, 1]));
        Assert.Throws<ArgumentException>(() => default(ReadOnlyList<int>).ToConstantSet(i => i));
    }

    [Fact]
    public void ToConstantDictionary_KeepsComparer_AndRejectsDuplicateKeys()
    {
        var fromSet = new HashSet<string> { "x" }.ToConstantDictionary(s => s, s => s.Length, StringComparer.OrdinalIgnoreCase);
        Assert.True(fromSet.ContainsKey("X"));

        var pairs = new Dictionary<string, int> { ["a"] = 1 };
        var projected = pairs.ToConstantDictionary(p => p.Key.ToUpperInvariant(), p => p.Value * 10, StringComparer.Ordinal);
        Assert.Equal(10, projected["A"]);

        // Under the case-ignoring comparer "a" and "A" are one key, so the conversion throws
        // rather than keeping either value.
        Assert.Throws<ArgumentException>(() => new[] { "a", "A" }.ToConstantDictionary(s => s, StringComparer.OrdinalIgnoreCase));
    }
}
