/*
 * Extension methods that wrap a Dictionary or an ImmutableDictionary in a ReadOnlyDictionary after
 * a null check. The result holds a reference to the same dictionary, so it reflects later changes
 * to a mutable Dictionary.
 */
using System.Collections.Immutable;
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;

// ReSharper disable once CheckNamespace
// ReSharper disable InconsistentNaming

namespace Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;

/// <summary>
///  Фабрики <see cref="ReadOnlyDictionary{TKey,TValue}"/>
/// </summary>
public static class ReadOnlyDictionaryStatic
{
    public static ReadOnlyDictionary<TKey, TValue> ToReadOnly<TKey, TValue>(this Dictionary<TKey, TValue> dict)
    where TKey : notnull
    {
        Guard.ThrowIf.Argument.IsNull(dict);
        return new ReadOnlyDictionary<TKey, TValue>(dict);
    }

    public static ReadOnlyDictionary<TKey, TValue> ToReadOnly<TKey, TValue>(this ImmutableDictionary<TKey, TValue> dict)
        where TKey : notnull
    {
        Guard.ThrowIf.Argument.IsNull(dict);
        return new ReadOnlyDictionary<TKey, TValue>(dict);
    }
}
