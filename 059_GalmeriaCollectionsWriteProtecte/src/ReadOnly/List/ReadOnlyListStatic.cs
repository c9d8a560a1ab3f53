using System.Collections.Generic;

namespace Galmeria.Collections.WriteProtected.ReadOnly.List;

/// <summary>
/// Extension class for the <see cref="ReadOnlyList{T}" />, write protected wrapper for <see cref="IReadOnlyList{T}" />.
/// <see cref="ReadOnlyListExtensions" /> - Extension class for the lists with project specific methods.
/// </summary>
public static class ReadOnlyListStatic
{
    /// <summary>
    /// Converts this list to a structure that does not allow writing.
    /// </summary>
    /// <param name="list">List of items.</param>
    /// <returns><see cref="ReadOnlyList{T}" />.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="list" /> is <see langword="null" />.</exception>
    public static ReadOnlyList<T> ToReadOnly<T>(this IReadOnlyList<T> list)
    {
        // The guard gives an argument error that names this parameter; the constructor checks null
        // again.
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }
}
