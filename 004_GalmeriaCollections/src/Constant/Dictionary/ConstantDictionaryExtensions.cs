/*
 * Turns read-only dictionaries and arbitrary sequences into a ConstantDictionary, and turns a
 * ConstantDictionary into a ConstantList or ConstantSet of key/value pairs, optionally
 * reprojecting keys and values. Every conversion fills a builder sized from the source count, then
 * calls MoveToConstant once at the end. The shorter overloads pass identity selectors to the
 * fullest overload, so the loops live only in the selector-taking methods.
 */
using Galmeria.Collections.Constant.List;
using Galmeria.Collections.Constant.Set;

namespace Galmeria.Collections.Constant.Dictionary;

public static class ConstantDictionaryExtensions
{
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TKey, TValue>(
        this IReadOnlyDictionary<TKey, TValue> items)
    {
        Guard.ThrowIf.Argument.IsNull(items);

        // The capacity is the source's own Count, so the builder starts at the final size.
        var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count);

        foreach (var item in items)
        {
            builder.Add(item.Key, item.Value);
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// This helper is called only from the sequence overload when the source is a list; it walks by
    /// index rather than through an enumerator.
    /// </summary>
    private static ConstantDictionary<TKey, TValue> ListToConstantDictionary<TSource, TKey, TValue>(
        IReadOnlyList<TSource> items, Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count);

        for (var index = 0; index < items.Count; index++)
        {
            var item = items[index];
            // For each element the key selector runs before the value selector, in list order.
            builder.Add(keySelector(item), valueSelector(item));
        }

        return builder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<TSource, TKey, TValue>(
        this IEnumerable<TSource> items,
        Func<TSource, TKey> keySelector, Func<TSource, TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        // A list skips the count probe below, because its Count is already exact.
        if (items is IReadOnlyList<TSource> list)
        {
            return ListToConstantDictionary(list, keySelector, valueSelector);
        }

        // TryGetNonEnumeratedCount succeeds only when the count is known without iterating, as for
        // a HashSet. For a lazy iterator it fails, so capacity 0 is used and the builder grows as
        // it goes, which means the source is enumerated just once.
        var builder = items.TryGetNonEnumeratedCount(out var count)
            ? ConstantDictionary.CreateBuilder<TKey, TValue>(count)
            : ConstantDictionary.CreateBuilder<TKey, TValue>(0);

        foreach (var item in items)
        {
            builder.Add(keySelector(item), valueSelector(item));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Each element becomes its own value and is stored under the key that keySelector computes
    /// from it.
    /// </summary>
    public static ConstantDictionary<TKey, TSource> ToConstantDictionary<TSource, TKey>(
        this IEnumerable<TSource> items,
        Func<TSource, TKey> keySelector)
        => items.ToConstantDictionary(keySelector, value => value);

    public static ConstantList<KeyValuePair<TKey, TValue>> ToConstantList<TKey, TValue>(
        this ConstantDictionary<TKey, TValue> items)
    {
        var builder = ConstantList.CreateBuilder<KeyValuePair<TKey, TValue>>(items.Count);
        // The pairs are copied in the dictionary's enumeration order.
        builder.AddRange(items);
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Only the keys are reprojected; each original value is kept.
    /// </summary>
    public static ConstantList<KeyValuePair<TKeyTo, TValue>> ToConstantList<TKey, TValue, TKeyTo>(
        this ConstantDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector)
        => items.ToConstantList(keySelector, kvp => kvp.Value);

    public static ConstantList<KeyValuePair<TKeyTo, TValueTo>> ToConstantList<TKey, TValue, TKeyTo, TValueTo>(
        this ConstantDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
        Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        // Each input pair yields exactly one output pair, so the input count is the exact
        // capacity.
        var builder = ConstantList<KeyValuePair<TKeyTo, TValueTo>>.CreateBuilder(items.Count);

        foreach (var item in items)
        {
            builder.Add(new KeyValuePair<TKeyTo, TValueTo>(keySelector(item), valueSelector(item)));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Keys and values pass through unchanged.
    /// </summary>
    public static ConstantSet<KeyValuePair<TKey, TValue>> ToConstantSet<TKey, TValue>(
        this ConstantDictionary<TKey, TValue> items)
        => items.ToConstantSet(kvp => kvp.Key, kvp => kvp.Value);

    public static ConstantSet<KeyValuePair<TKeyTo, TValue>> ToConstantSet<TKey, TValue, TKeyTo>(
        this ConstantDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector)
        => items.ToConstantSet(keySelector, kvp => kvp.Value);

    public static ConstantSet<KeyValuePair<TKeyTo, TValueTo>> ToConstantSet<TKey, TValue, TKeyTo, TValueTo>(
        this ConstantDictionary<TKey, TValue> items,
        Func<KeyValuePair<TKey, TValue>, TKeyTo> keySelector,
        Func<KeyValuePair<TKey, TValue>, TValueTo> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        // Two input pairs can project to equal pairs, so the input count is an upper bound here.
        var builder = ConstantSet<KeyValuePair<TKeyTo, TValueTo>>.CreateBuilder(items.Count);

        foreach (var item in items)
        {
            builder.Add(new KeyValuePair<TKeyTo, TValueTo>(keySelector(item), valueSelector(item)));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Pairs go through the target's own Add, so its rules apply, and a Dictionary target throws on
    /// a key it already holds.
    /// </summary>
    public static void AddRange<TKey, TValue>(
        this ICollection<KeyValuePair<TKey, TValue>> collection,
        ConstantDictionary<TKey, TValue> items)
    {
        // Only the target is checked here.
        Guard.ThrowIf.Argument.IsNull(collection);

        foreach (var item in items)
        {
            collection.Add(item);
        }
    }
}
