/*
 * Compares list and dictionary properties by content, each method returning early on identity or
 * on a single null before it looks at any element.
 */
namespace Galmeria.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares collection-valued facade properties by content, not by reference.
/// </summary>
internal static class FacadePropertyComparison
{
    public static bool SequenceEquals<T>(IReadOnlyList<T>? a, IReadOnlyList<T>? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null) return false;

        // Lengths and order must both match: [1,2] against [2,1] is false.
        return a.SequenceEqual(b);
    }

    public static bool DictionaryEquals<TKey, TValue>(IReadOnlyDictionary<TKey, TValue>? a, IReadOnlyDictionary<TKey, TValue>? b)
    {
        if (ReferenceEquals(a, b)) return true;
        if (a is null || b is null || a.Count != b.Count) return false;

        // With the counts already equal, finding every key of a in b means both hold the same
        // keys, so {x:1,y:2} matches {y:2,x:1}.
        return a.All(pair => b.TryGetValue(pair.Key, out var value) && Equals(pair.Value, value));
    }
}
