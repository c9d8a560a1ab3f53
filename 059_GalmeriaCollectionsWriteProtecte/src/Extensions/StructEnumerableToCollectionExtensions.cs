/*
 * Public entry points that turn a StructEnumerable into a ConstantList, ConstantSet or
 * ConstantDictionary. Each one calls GetEnumerator and hands the enumerator to the internal
 * enumerator extensions, which fill a builder and move it to constant. Every target has two
 * shapes: StructEnumerable<T, TEnumerator> keeps the concrete enumerator type as the generic
 * argument, while StructEnumerable<T> forwards it as IEnumerator<T>. Overloads that take a
 * comparer forward it, and the others let the internal code pass null.
 */
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.StructLinq;

// ReSharper disable InconsistentNaming

namespace Galmeria.Collections.WriteProtected.Extensions;

public static class StructEnumerableToCollectionExtensions
{
    /// <summary>
    /// TEnumerator is passed through explicitly, so the internal extension runs against the
    /// concrete enumerator type.
    /// </summary>
    public static ConstantList<T> ToConstantList<T,TEnumerator>(this StructEnumerable<T,TEnumerator> enumerable)
    where TEnumerator : IEnumerator<T>
        => enumerable.GetEnumerator().ToConstantList<T, TEnumerator>();

    /// <summary>
    /// Here the enumerator is typed as IEnumerator&lt;T&gt;, so MoveNext and Current are called
    /// through the interface.
    /// </summary>
    public static ConstantList<T> ToConstantList<T>(this StructEnumerable<T> enumerable)
        => enumerable.GetEnumerator().ToConstantList<T, IEnumerator<T>>();

    public static ConstantSet<T> ToConstantSet<T,TEnumerator>(this StructEnumerable<T,TEnumerator> enumerable)
        where TEnumerator : IEnumerator<T>
        => enumerable.GetEnumerator().ToConstantSet<T, TEnumerator>();

    /// <summary>
    /// The comparer reaches ConstantSet.CreateBuilder through the internal comparer overload.
    /// </summary>
    public static ConstantSet<T> ToConstantSet<T,TEnumerator>(this StructEnumerable<T,TEnumerator> enumerable, IEqualityComparer<T> comparer)
        where TEnumerator : IEnumerator<T>
        => enumerable.GetEnumerator().ToConstantSet<T, TEnumerator>(comparer);

    public static ConstantSet<T> ToConstantSet<T>(this StructEnumerable<T> enumerable)
        => enumerable.GetEnumerator().ToConstantSet<T, IEnumerator<T>>();

    public static ConstantSet<T> ToConstantSet<T>(this StructEnumerable<T> enumerable, IEqualityComparer<T> comparer)
        => enumerable.GetEnumerator().ToConstantSet<T, IEnumerator<T>>(comparer);

    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T,TKey,TValue,TEnumerator>(this StructEnumerable<T,TEnumerator> enumerable,
        Func<T,TKey> keySelector, Func<T,TValue> valueSelector)
        where TEnumerator : IEnumerator<T>
    {
        // Selectors are validated before GetEnumerator is called, so a null selector fails without
        // creating an enumerator; the internal overload checks them again.
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);

        // This call reaches the internal overload without a comparer, which passes null on.
        return enumerable.GetEnumerator().ToConstantDictionary<T,TKey,TValue,TEnumerator>(keySelector, valueSelector);
    }

    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T,TKey,TValue,TEnumerator>(this StructEnumerable<T,TEnumerator> enumerable,
        Func<T,TKey> keySelector, Func<T,TValue> valueSelector, IEqualityComparer<TKey> comparer)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);

        return enumerable.GetEnumerator().ToConstantDictionary<T,TKey,TValue,TEnumerator>(keySelector, valueSelector, comparer);
    }

    /// <summary>
    /// Same flow as the overloads above, with the enumerator typed as IEnumerator&lt;T&gt;.
    /// </summary>
    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T,TKey,TValue>(this StructEnumerable<T> enumerable,
        Func<T,TKey> keySelector, Func<T,TValue> valueSelector)
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);

        return enumerable.GetEnumerator().ToConstantDictionary<T,TKey,TValue,IEnumerator<T>>(keySelector, valueSelector);
    }

    public static ConstantDictionary<TKey, TValue> ToConstantDictionary<T,TKey,TValue>(this StructEnumerable<T> enumerable,
        Func<T,TKey> keySelector, Func<T,TValue> valueSelector, IEqualityComparer<TKey> comparer)
    {
        Guard.ThrowIf.Argument.IsNull(valueSelector);
        Guard.ThrowIf.Argument.IsNull(keySelector);

        return enumerable.GetEnumerator().ToConstantDictionary<T,TKey,TValue,IEnumerator<T>>(keySelector, valueSelector, comparer);
    }
}
