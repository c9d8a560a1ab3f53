/*
 * Extension methods that reject a null source, then wrap a Dictionary or an ImmutableDictionary in
 * a ReadOnlyDictionary.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Galmeria.Collections.ReadOnly.Dictionary;

public static class ReadOnlyDictionaryStatic
{
    public static ReadOnlyDictionary<TKey, TValue> ToReadOnly<TKey, TValue>(this Dictionary<TKey, TValue> dict)
    {
        Guard.ThrowIf.Argument.IsNull(dict);

        return new ReadOnlyDictionary<TKey, TValue>(dict);
    }

    /// <summary>
    /// Overload for immutable sources; the same dictionary instance is passed to the constructor.
    /// </summary>
    public static ReadOnlyDictionary<TKey, TValue> ToReadOnly<TKey, TValue>(
        this ImmutableDictionary<TKey, TValue> dict)
    {
        Guard.ThrowIf.Argument.IsNull(dict);

        return new ReadOnlyDictionary<TKey, TValue>(dict);
    }
}
