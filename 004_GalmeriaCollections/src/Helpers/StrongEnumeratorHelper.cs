/*
 * LINQ-style queries that read an IStrongEnumerator<T> passed as a generic type argument, so calls
 * go through the constraint instead of an interface-typed variable. Each method advances the
 * enumerator forward with MoveNext and Current and never resets or disposes it. A partly consumed
 * enumerator is searched only from its current position. The enumerator is passed by value, so
 * when TEnumerator is a struct the caller's copy does not advance. Errors for empty input or
 * several matches come from ThrowHelper.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.Interfaces;

namespace Galmeria.Collections.Helpers;

internal static class StrongEnumeratorHelper
{
    /// <summary>
    /// After the first match the scan continues to prove that no other element matches, so a
    /// success reads the whole sequence.
    /// </summary>
    internal static bool TryGetSingle<T, TEnumerator>(
        TEnumerator enumerator,
        Func<T, bool> predicate,
        [MaybeNullWhen(false)] out T result)
        where TEnumerator : IStrongEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        while (enumerator.MoveNext())
        {
            result = enumerator.Current;

            if (predicate(result))
            {
                while (enumerator.MoveNext())
                {
                    if (predicate(enumerator.Current))
                    {
                        result = default;
                        ThrowHelper.ThrowMoreThanOneMatchException();
                    }
                }

                return true;
            }
        }

        result = default;
        return false;
    }

    /// <summary>
    /// An empty sequence gives true; the first failing element stops the scan and leaves the rest
    /// unread.
    /// </summary>
    internal static bool All<T, TEnumerator>(TEnumerator enumerator, Func<T, bool> predicate)
        where TEnumerator : IStrongEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        while (enumerator.MoveNext())
        {
            if (!predicate(enumerator.Current))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Takes the first element without a predicate; an empty sequence returns false with result set
    /// to default.
    /// </summary>
    internal static bool TryGetFirst<T, TEnumerator>(
        TEnumerator enumerator,
        [MaybeNullWhen(false)] out T result)
        where TEnumerator : IStrongEnumerator<T>
    {
        if (enumerator.MoveNext())
        {
            result = enumerator.Current;
            return true;
        }

        result = default;
        return false;
    }

    internal static bool TryGetFirst<T, TEnumerator>(
        TEnumerator enumerator,
        Func<T, bool> predicate,
        [MaybeNullWhen(false)] out T result)
        where TEnumerator : IStrongEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate);

        while (enumerator.MoveNext())
        {
            result = enumerator.Current;
            if (predicate(result))
            {
                return true;
            }
        }

        result = default;
        return false;
    }

    /// <summary>
    /// Walks to the end, overwriting result at each step, so it costs one full pass; e.g. 3, 5, 7
    /// leaves 7.
    /// </summary>
    internal static bool TryGetLast<T, TEnumerator>(
        TEnumerator enumerator,
        [MaybeNullWhen(false)] out T result)
        where TEnumerator : IStrongEnumerator<T>
    {
        if (!enumerator.MoveNext())
        {
            result = default;
            return false;
        }

        do
        {
            result = enumerator.Current;
        } while (enumerator.MoveNext());

        return true;
    }

    /// <summary>
    /// An empty sequence throws, because no maximum exists. A later value replaces the maximum only
    /// when strictly larger; e.g. selector outputs 4, 9, 2 give 9.
    /// </summary>
    internal static int Max<T, TEnumerator>(
        TEnumerator enumerator,
        Func<T, int> selector)
        where TEnumerator : IStrongEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(selector);

        if (!enumerator.MoveNext())
        {
            ThrowHelper.ThrowNoElementsException();
        }

        var maxValue = selector(enumerator.Current);
        while (enumerator.MoveNext())
        {
            var newValue = selector(enumerator.Current);

            if (newValue > maxValue)
            {
                maxValue = newValue;
            }
        }

        return maxValue;
    }
}
