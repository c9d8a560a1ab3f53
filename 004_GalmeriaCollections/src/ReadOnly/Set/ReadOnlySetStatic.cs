/*
 * Adds ToReadOnly extensions that wrap a HashSet or ImmutableHashSet in a ReadOnlySet.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Galmeria.Collections.ReadOnly.Set;

public static class ReadOnlySetStatic
{
    public static ReadOnlySet<T> ToReadOnly<T>(this HashSet<T> set)
    {
        // Null is rejected here by the guard in the ReadOnlySet constructor.
        return new ReadOnlySet<T>(set);
    }

    public static ReadOnlySet<T> ToReadOnly<T>(this ImmutableHashSet<T> set)
    {
        return new ReadOnlySet<T>(set);
    }
}
