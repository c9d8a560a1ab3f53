/*
 * Adds a ToReadOnly extension that wraps any IReadOnlyList in a ReadOnlyList, rejecting null
 * first.
 */
using System.Collections.Generic;

namespace Galmeria.Collections.ReadOnly.List;

public static class ReadOnlyListStatic
{
    public static ReadOnlyList<T> ToReadOnly<T>(this IReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list);

        return new ReadOnlyList<T>(list);
    }
}
