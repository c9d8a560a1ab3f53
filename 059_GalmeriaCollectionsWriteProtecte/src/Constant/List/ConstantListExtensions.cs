/*
 * Converts sequences, lists and sets into ConstantList values by filling a ConstantList builder
 * and finishing with MoveToConstant, and adds comparison and append helpers for ConstantList.
 * Selector conversions choose a route by source type: indexed loops with exact capacity for
 * IReadOnlyList sources, foreach over the concrete type for HashSet and ImmutableHashSet, and
 * otherwise a count probe before enumerating. Struct sources are checked with IsValid first, so a
 * default value throws instead of being read. Element order follows the source's enumeration
 * order.
 */
using System.Collections.Immutable;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Guard;
using Galmeria.Extensions;

namespace Galmeria.Collections.WriteProtected.Constant.List;

public static class ConstantListExtensions
{
    /// <summary>
    /// No explicit guard here: a null items is rejected by the Builder constructor, which also
    /// copies the items.
    /// </summary>
    public static ConstantList<T> ToConstantList<T>(this IEnumerable<T> items)
    {
        var listBuilder = ConstantList.CreateBuilder(items);
        return listBuilder.MoveToConstant();
    }

    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this IEnumerable<TSource> items, Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(items, nameof(items));

        Guard.ThrowIf
            .Argument
            .IsNull(elementSelector, nameof(elementSelector));

        // Tested first, so List<T>, arrays and other indexable sources take the indexed path even
        // if they would also match a later case.
        if (items is IReadOnlyList<TSource> list)
        {
            return ListToConstantList(list, elementSelector);
        }

        // HashSet<T> is not an IReadOnlyList<T>; foreach on the concrete type binds to its struct
        // enumerator, and Count presizes the builder.
        if (items is HashSet<TSource> hashSet)
        {
            var constantListBuilder = ConstantList.CreateBuilder<TElement>(hashSet.Count);
            foreach (var element in hashSet)
            {
                constantListBuilder.Add(elementSelector(element));
            }

            return constantListBuilder.MoveToConstant();
        }

        if (items is ImmutableHashSet<TSource> immutableHashSet)
        {
            var constantListBuilder = ConstantList.CreateBuilder<TElement>(immutableHashSet.Count);
            foreach (var element in immutableHashSet)
            {
                constantListBuilder.Add(elementSelector(element));
            }

            return constantListBuilder.MoveToConstant();
        }

        return EnumerableToConstantList(items, elementSelector);
    }

    private static ConstantList<TElement> EnumerableToConstantList<T, TElement>(IEnumerable<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(items, nameof(items));

        Guard.ThrowIf
            .Argument
            .IsNull(elementSelector, nameof(elementSelector));

        ConstantList<TElement>.Builder constantListBuilder;

        // TryGetNonEnumeratedCount returns a count only when it is known without enumerating, for
        // example for a collection; a yield-based iterator returns false, so the builder starts at
        // capacity 0 and grows.
        if (items.TryGetNonEnumeratedCount(out var listCount))
        {
            constantListBuilder = ConstantList.CreateBuilder<TElement>(listCount);
        }
        else
        {
            constantListBuilder = ConstantList.CreateBuilder<TElement>();
        }

        foreach (var element in items)
        {
            constantListBuilder.Add(elementSelector(element));
        }

        return constantListBuilder.MoveToConstant();
    }

    /// <summary>
    /// A default ReadOnlyList is rejected before its IReadOnlyList view is copied through the
    /// builder.
    /// </summary>
    public static ConstantList<T> ToConstantList<T>(this ReadOnlyList<T> items)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        var listBuilder = ConstantList.CreateBuilder(items.AsReadOnly());
        return listBuilder.MoveToConstant();
    }

    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ReadOnlyList<TSource> items, Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        return ListToConstantList(items.AsReadOnly(), elementSelector);
    }

    /// <summary>
    /// ConstantList is not an IEnumerable&lt;T&gt;, so the selector form needs this overload; it
    /// takes the same indexed path as IReadOnlyList sources.
    /// </summary>
    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ConstantList<TSource> items, Func<TSource, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        return ListToConstantList(items.AsReadOnly(), elementSelector);
    }

    /// <summary>
    /// Presized to items.Count, with the selector called once per index from 0 upward, so the
    /// result has the source's length and order.
    /// </summary>
    private static ConstantList<TElement> ListToConstantList<T, TElement>(IReadOnlyList<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(items, nameof(items));

        Guard.ThrowIf
            .Argument
            .IsNull(elementSelector, nameof(elementSelector));

        var constantListBuilder = ConstantList.CreateBuilder<TElement>(items.Count);

        for (var i = 0; i < items.Count; i++)
        {
            constantListBuilder.Add(elementSelector(items[i]));
        }

        return constantListBuilder.MoveToConstant();
    }

    public static ConstantList<T> ToConstantList<T>(this ReadOnlySet<T> items)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        var listBuilder = ConstantList.CreateBuilder(items.AsReadOnly());

        return listBuilder.MoveToConstant();
    }

    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ReadOnlySet<TSource> items, Func<TSource, TElement> elementSelector)
    {
        return ReadOnlySetToConstantList(items, elementSelector);
    }

    public static ConstantList<T> ToConstantList<T>(this ConstantSet<T> items)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        var listBuilder = ConstantList.CreateBuilder(items.AsReadOnly());

        return listBuilder.MoveToConstant();
    }

    /// <summary>
    /// The ConstantSet converts implicitly to ReadOnlySet when passed, and the shared helper then
    /// checks IsValid.
    /// </summary>
    public static ConstantList<TElement> ToConstantList<TSource, TElement>(this ConstantSet<TSource> items, Func<TSource, TElement> elementSelector)
    {
        return ReadOnlySetToConstantList(items, elementSelector);
    }

    /// <summary>
    /// Presized from the set's Count; elements appear in the set's enumeration order.
    /// </summary>
    private static ConstantList<TElement> ReadOnlySetToConstantList<T, TElement>(ReadOnlySet<T> items, Func<T, TElement> elementSelector)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        Guard.ThrowIf
            .Argument
            .IsNull(elementSelector, nameof(elementSelector));

        var constantListBuilder = ConstantList.CreateBuilder<TElement>(items.Count);

        foreach (var element in items)
        {
            constantListBuilder.Add(elementSelector(element));
        }

        return constantListBuilder.MoveToConstant();
    }

    /// <summary>
    /// All three SequenceContainsSameElements overloads validate their arguments and then defer to
    /// the IReadOnlyList extension of the same name, where the comparison rule lives.
    /// </summary>
    public static bool SequenceContainsSameElements<T>(this ConstantList<T> constantList, ReadOnlyList<T> readOnlyListToCompare, IEqualityComparer<T> comparer = null)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(constantList.IsValid, nameof(constantList));

        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(readOnlyListToCompare.IsValid, nameof(readOnlyListToCompare));

        return constantList.SequenceContainsSameElements(readOnlyListToCompare.AsReadOnly(), comparer);
    }

    public static bool SequenceContainsSameElements<T>(this ConstantList<T> list, ConstantList<T> listToCompare, IEqualityComparer<T> comparer = null)
    {
        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(list.IsValid, nameof(list));

        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(listToCompare.IsValid, nameof(listToCompare));

        return list.SequenceContainsSameElements(listToCompare.AsReadOnly(), comparer);
    }

    public static bool SequenceContainsSameElements<T>(this ConstantList<T> list, IEnumerable<T> sequenceToCompare, IEqualityComparer<T> comparer = null)
    {
        // The sequence null check runs before the list check, so when both are bad the sequence is
        // reported.
        Guard.ThrowIf
            .Argument
            .IsNull(sequenceToCompare, nameof(sequenceToCompare));

        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(list.IsValid, nameof(list));

        return list.AsReadOnly().SequenceContainsSameElements(sequenceToCompare, comparer);
    }

    /// <summary>
    /// Appends the ConstantList's elements in order to an existing List&lt;T&gt;; a default
    /// ConstantList is rejected rather than treated as empty.
    /// </summary>
    public static void AddRange<T>(this List<T> list, ConstantList<T> items)
    {
        Guard.ThrowIf
            .Argument
            .IsNull(list, nameof(list));

        Guard.ThrowIf
            .Argument
            .IsStructNotInitialized(items.IsValid, nameof(items));

        list.AddRange(items.AsReadOnly());
    }
}
