/*
 * Converts arbitrary sequences into ConstantLists, and converts ConstantLists into constant sets
 * and dictionaries. Each conversion fills a builder and finishes with MoveToConstant. It also lets
 * any ICollection<T> receive a ConstantList's items in index order.
 */
using Galmeria.Collections.Constant.Dictionary;
using Galmeria.Collections.Constant.Set;

namespace Galmeria.Collections.Constant.List;

public static class ConstantListExtensions
{
    public static ConstantList<T> ToConstantList<T>(this IEnumerable<T> items)
        => items.ToConstantList(item => item);

    public static ConstantList<TElement> ToConstantList<TElement, TSource>(this IEnumerable<TSource> items, Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        ConstantList<TElement>.Builder listBuilder;

        // TryGetNonEnumeratedCount presizes the builder only when the count is known without
        // enumerating, for example 5 for a five-element List<T>; a lazy iterator gets a default
        // builder that grows as items arrive.
        if (items.TryGetNonEnumeratedCount(out var count))
        {
            listBuilder = ConstantList.CreateBuilder<TElement>(count);
        }
        else
        {
            listBuilder = ConstantList.CreateBuilder<TElement>();
        }

        // List-like sources are read by index, with no enumerator; all other sources are
        // enumerated exactly once.
        if (items is IReadOnlyList<TSource> source)
        {
            for (var i = 0; i < source.Count; i++)
            {
                listBuilder.Add(elementSelector(source[i]));
            }
        }
        else
        {
            foreach (TSource item in items)
            {
                listBuilder.Add(elementSelector(item));
            }
        }

        return listBuilder.MoveToConstant();
    }

    public static ConstantSet<T> ToConstantSet<T>(this ConstantList<T> items)
        => items.ToConstantSet(e => e);

    /// <summary>
    /// Elements that map to equal values collapse; for example, [1, 2, 3] with x =&gt; x % 2 yields
    /// a set of 2 entries.
    /// </summary>
    public static ConstantSet<TElement> ToConstantSet<T, TElement>(this ConstantList<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf.Argument.IsNull(elementSelector);

        ConstantSet<TElement>.Builder setBuilder = ConstantSet.CreateBuilder<TElement>();
           
        for (var i = 0; i < items.Count; i++)
        {
            setBuilder.Add(elementSelector(items[i]));
        }

        return setBuilder.MoveToConstant();
    }

    public static ConstantDictionary<TKey, T> ToConstantDictionary<T, TKey>(this ConstantList<T> items, Func<T, TKey> keySelector) 
        where TKey : notnull
        => items.ToConstantDictionary(keySelector, value => value);

    /// <summary>
    /// The builder is presized to items.Count; how repeated keys are treated is left to the
    /// dictionary builder's Add.
    /// </summary>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue>(this ConstantList<T> items, Func<T, TKey> keySelector, Func<T, TValue> valueSelector) 
        where TKey : notnull
    {
        Guard.ThrowIf.Argument.IsNull(keySelector);
        Guard.ThrowIf.Argument.IsNull(valueSelector);

        ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder = ConstantDictionary.CreateBuilder<TKey, TValue>(items.Count);
           
        for (var i = 0; i < items.Count; i++)
        {
            var item = items[i];

            dictionaryBuilder.Add(keySelector(item), valueSelector(item));
        }

        return dictionaryBuilder.MoveToConstant();
    }

    /// <summary>
    /// Adds by index, so the collection receives the items in list order; a HashSet target drops
    /// duplicates in its own Add.
    /// </summary>
    public static void AddRange<T>(this ICollection<T> collection, ConstantList<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(items);

        for (var i = 0; i < items.Count; i++)
        {
            collection.Add(items[i]);
        }
    }
}
