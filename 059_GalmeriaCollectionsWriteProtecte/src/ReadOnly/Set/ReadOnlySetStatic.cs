using System.Collections.Generic;
using System.Collections.Immutable;

namespace Galmeria.Collections.WriteProtected.ReadOnly.Set;

/// <summary>
/// Extension class for the Ref struct <see cref="ReadOnlySet{T}" />.
/// </summary>
public static class ReadOnlySetStatic
{
    /// <summary>
    /// Converts this set to a read-only set.
    /// </summary>
    /// <param name="set">Items.</param>
    /// <returns>New instance of the <see cref="ReadOnlySet{T}" />. No intermediary objects are created (no more collection is allocated).</returns>
    public static ReadOnlySet<T> ToReadOnly<T>(this HashSet<T> set) => new(set);

    /// <summary>
    /// Converts this set to a read-only set.
    /// </summary>
    /// <param name="set">Items.</param>
    /// <returns>New instance of the <see cref="ReadOnlySet{T}" />. No intermediary objects are created (no more collection is allocated).</returns>
    public static ReadOnlySet<T> ToReadOnly<T>(this ImmutableHashSet<T> set) => new(set);
}
