/*
 * Adds extension overloads that fill a ConstantList builder from constant and read-only sets,
 * lists and dictionaries. Each overload first runs the builder's moved check, then pushes the
 * items through the builder's own Add or AddRange.
 */
using Galmeria.Collections.Constant.Dictionary;
using Galmeria.Collections.Constant.Set;
using Galmeria.Collections.ReadOnly.Dictionary;
using Galmeria.Collections.ReadOnly.List;
using Galmeria.Collections.ReadOnly.Set;

namespace Galmeria.Collections.Constant.List;

public static class ConstantListBuilderExtensions
{
    /// <summary>
    /// The builder arrives as a copy, but the copy shares the same list, so these Adds reach the
    /// caller's builder; the check before the loop makes a moved builder fail before any item is
    /// read.
    /// </summary>
    public static void AddRange<T>(this ConstantList<T>.Builder listBuilder, ConstantSet<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(listBuilder);
        Guard.ThrowIf.Argument.IsNull(items);

        listBuilder.ThrowIfAlreadyMoved();

        foreach (T value in items)
        {
            listBuilder.Add(value);
        }
    }

    /// <summary>
    /// Each KeyValuePair from the dictionary becomes one list element.
    /// </summary>
    public static void AddRange<TKey, TValue>(this ConstantList<KeyValuePair<TKey, TValue>>.Builder listBuilder, ConstantDictionary<TKey, TValue> items)
    {
        Guard.ThrowIf.Argument.IsNull(listBuilder);
        Guard.ThrowIf.Argument.IsNull(items);

        listBuilder.ThrowIfAlreadyMoved();

        foreach (KeyValuePair<TKey, TValue> value in items)
        {
            listBuilder.Add(value);
        }
    }

    // From RO generics

    public static void AddRangeReadOnly<T>(this ConstantList<T>.Builder listBuilder, ReadOnlyList<T> items)
    {
        // Checks the moved state first, then hands the list's AsReadOnly view to the builder's
        // AddRange.
        listBuilder.ThrowIfAlreadyMoved();

        listBuilder.AddRange(items.AsReadOnly());
    }

    /// <summary>
    /// The set's AsEnumerable view goes to the builder's AddRange(IEnumerable&lt;T&gt;) overload.
    /// </summary>
    public static void AddRangeReadOnly<T>(this ConstantList<T>.Builder listBuilder, ReadOnlySet<T> items)
    {
        listBuilder.ThrowIfAlreadyMoved();

        listBuilder.AddRange(items.AsEnumerable());
    }

    /// <summary>
    /// Checks the moved state first, then hands the dictionary's AsReadOnly view to the builder's
    /// AddRange.
    /// </summary>
    public static void AddRangeReadOnly<TKey, TValue>(this ConstantList<KeyValuePair<TKey, TValue>>.Builder listBuilder, ReadOnlyDictionary<TKey, TValue> items)
    {
        listBuilder.ThrowIfAlreadyMoved();

        listBuilder.AddRange(items.AsReadOnly());
    }
}
