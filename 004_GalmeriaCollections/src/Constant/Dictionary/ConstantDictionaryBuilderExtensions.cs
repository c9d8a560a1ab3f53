/*
 * Extension methods that let a ConstantDictionary builder take pairs from the library's constant
 * and read-only list, set and dictionary types. The builder arrives by value, but the copy shares
 * the same underlying dictionary, so the adds land in the caller's builder. Each method first
 * checks that the copy was not already moved.
 */
using Galmeria.Collections.Constant.List;
using Galmeria.Collections.Constant.Set;
using Galmeria.Collections.ReadOnly.Dictionary;
using Galmeria.Collections.ReadOnly.List;
using Galmeria.Collections.ReadOnly.Set;

namespace Galmeria.Collections.Constant.Dictionary;

public static class ConstantDictionaryBuilderExtensions
{
    public static void AddRange<TKey, TValue>(this ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder,
        ConstantList<KeyValuePair<TKey, TValue>> items) where TKey : notnull
    {
        Guard.ThrowIf.Argument.IsNull(items);
        dictionaryBuilder.ThrowIfAlreadyMoved();

        // Walks the list by index and sends each pair through the builder's Add. Null keys and
        // keys already present are rejected one at a time, after the earlier pairs were added.
        for (var index = 0; index < items.Count; index++)
        {
            var kvp = items[index];
            dictionaryBuilder.Add(kvp.Key, kvp.Value);
        }
    }

    public static void AddRange<TKey, TValue>(this ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder,
        ConstantSet<KeyValuePair<TKey, TValue>> items) where TKey : notnull
    {
        Guard.ThrowIf.Argument.IsNull(items);
        dictionaryBuilder.ThrowIfAlreadyMoved();

        // Each pair goes through Add, so a key already in the builder throws partway through the
        // set.
        foreach (var kvp in items)
        {
            dictionaryBuilder.Add(kvp.Key, kvp.Value);
        }
    }

    public static void AddRangeReadOnly<TKey, TValue>(this ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder,
        ReadOnlyList<KeyValuePair<TKey, TValue>> items) where TKey : notnull
    {
        // Forwards to the builder's own AddRange after the move check, so duplicate and null
        // handling follow that overload.
        dictionaryBuilder.ThrowIfAlreadyMoved();
        dictionaryBuilder.AddRange(items.AsReadOnly());
    }

    public static void AddRangeReadOnly<TKey, TValue>(this ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder,
        ReadOnlySet<KeyValuePair<TKey, TValue>> items) where TKey : notnull
    {
        dictionaryBuilder.ThrowIfAlreadyMoved();
        dictionaryBuilder.AddRange(items.AsEnumerable());
    }

    public static void AddRangeReadOnly<TKey, TValue>(this ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder,
        ReadOnlyDictionary<TKey, TValue> items) where TKey : notnull
    {
        dictionaryBuilder.ThrowIfAlreadyMoved();
        dictionaryBuilder.AddRange(items.AsReadOnly());
    }
}
