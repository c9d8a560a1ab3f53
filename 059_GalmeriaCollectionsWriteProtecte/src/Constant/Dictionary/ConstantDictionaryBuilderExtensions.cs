/*
 * Copies every pair of a read-only dictionary into a constant dictionary builder, after checking
 * that the source is initialized and the builder has not yet been moved to a constant.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.Dictionary;
using Guard;
using System.Collections.Generic;

namespace Galmeria.Collections.WriteProtected.Constant.Dictionary;

public static class ConstantDictionaryBuilderExtensions
{
    public static void AddRangeReadOnly<TKey, TValue>(this ConstantDictionary<TKey, TValue>.Builder dictionaryBuilder, ReadOnlyDictionary<TKey, TValue> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        // The builder arrives as a struct copy but shares the caller's backing dictionary, so the
        // additions below reach the caller's builder.
        dictionaryBuilder.ThrowIfAlreadyMoved();

        foreach (var pair in items)
        {
            // A duplicate key makes Add throw, and pairs added before it stay in the builder.
            dictionaryBuilder.Add(pair.Key, pair.Value);
        }
    }
}
