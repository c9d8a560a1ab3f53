/*
 * Drains an enumerator into a builder from ConstantList, ConstantSet or ConstantDictionary, adding
 * each current element in order, and then calls MoveToConstant on the builder to produce the
 * result. The enumerator is taken as a generic TEnumerator constrained to IEnumerator<T>, so a
 * struct enumerator is called without boxing. Because it is passed by value, the caller's own copy
 * of a struct enumerator is not advanced. The overloads without a comparer pass null on to the
 * comparer overloads.
 */
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;

// ReSharper disable InconsistentNaming

namespace Galmeria.Collections.WriteProtected.Extensions;

internal static class EnumeratorToCollectionExtensions
{
    internal static ConstantList<T> ToConstantList<T, TEnumerator>(this TEnumerator enumerator)
    where TEnumerator : IEnumerator<T>
    {
        var builder = ConstantList.CreateBuilder<T>(0);
        while (enumerator.MoveNext())
        {
            builder.Add(enumerator.Current);
        }

        return builder.MoveToConstant();
    }

    internal static ConstantSet<T> ToConstantSet<T, TEnumerator>(this TEnumerator enumerator)
        where TEnumerator : IEnumerator<T>
        => enumerator.ToConstantSet<T, TEnumerator>(null);

    internal static ConstantSet<T> ToConstantSet<T, TEnumerator>(this TEnumerator enumerator, IEqualityComparer<T>? comparer)
        where TEnumerator : IEnumerator<T>
    {
        var builder = ConstantSet.CreateBuilder<T>(comparer);
        while (enumerator.MoveNext())
        {
            builder.Add(enumerator.Current);
        }

        return builder.MoveToConstant();
    }

    internal static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue, TEnumerator>(this TEnumerator enumerator,
        Func<T, TKey> keySelector, Func<T, TValue> valueSelector)
        where TEnumerator : IEnumerator<T>
    {
        // Selectors are checked here and again in the overload called below, with valueSelector
        // checked before keySelector.
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);

        return enumerator.ToConstantDictionary<T, TKey, TValue, TEnumerator>(keySelector, valueSelector, null);
    }

    internal static ConstantDictionary<TKey, TValue> ToConstantDictionary<T, TKey, TValue, TEnumerator>(this TEnumerator enumerator,
        Func<T, TKey> keySelector, Func<T, TValue> valueSelector, IEqualityComparer<TKey>? comparer)
    where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);

        var builder = ConstantDictionary.CreateBuilder<TKey, TValue>(comparer);
        while (enumerator.MoveNext())
        {
            var elem = enumerator.Current;
            // C# evaluates arguments left to right, so for each element keySelector runs before
            // valueSelector.
            builder.Add(keySelector(elem), valueSelector(elem));
        }

        return builder.MoveToConstant();
    }
}
