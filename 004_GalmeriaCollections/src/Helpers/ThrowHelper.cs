/*
 * Central throw points for the collection queries, each raising InvalidOperationException with a
 * fixed message. [DoesNotReturn] lets flow analysis in callers treat each call as ending the path,
 * as Max relies on before reading Current after its empty check.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Galmeria.Collections.Helpers;

internal static class ThrowHelper
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    internal static void ThrowNoElementsException()
    {
        throw new InvalidOperationException("The source contains no elements");
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    internal static void ThrowNoMatchException()
    {
        throw new InvalidOperationException("The source contains no matching element");
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    internal static void ThrowMoreThanOneElementException()
    {
        throw new InvalidOperationException("The source contains more than one element");
    }

    /// <summary>
    /// Called by both TryGetSingle helpers when a second element satisfies the predicate.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    internal static void ThrowMoreThanOneMatchException()
    {
        throw new InvalidOperationException("More than one element satisfice the condition in predicate");
    }
}
