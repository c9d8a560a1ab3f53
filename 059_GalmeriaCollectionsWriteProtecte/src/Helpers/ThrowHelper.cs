/*
 * Central throw points that raise InvalidOperationException with fixed messages for an empty
 * source, no matching element, more than one element and more than one match. DoesNotReturn lets
 * nullable flow analysis treat code after a call as unreachable, so callers need not produce a
 * value after throwing.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Galmeria.Collections.WriteProtected.Helpers;

internal static class ThrowHelper
{
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowNoElementsException() =>
        throw new InvalidOperationException("The source contains no elements");

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowNoMatchException() =>
        throw new InvalidOperationException("The source contains no matching element");

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowMoreThanOneElementException() =>
        throw new InvalidOperationException("The source contains more than one element");

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    [DoesNotReturn]
    public static void ThrowMoreThanOneMatchException() =>
        throw new InvalidOperationException("More than one element satisfice the condition in predicate");
}
