using System.Collections.Generic;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.Helpers;
using Galmeria.Extensions;

namespace Galmeria.Collections.WriteProtected.ReadOnly.List;

/// <summary>
/// Extension class for the <see cref="ReadOnlyList{T}" />, write protected wrapper for <see cref="IReadOnlyList{T}" />.
/// <see cref="WriteProtectedListStaticExtension" /> - Extension class for the lists providing conversions to the write protected lists.
/// </summary>
public static class ReadOnlyListExtensions
{
    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public static bool SequenceContainsSameElements<T>(this ReadOnlyList<T> list, ReadOnlyList<T> listToCompare,
        IEqualityComparer<T>? comparer = null)
    {
        // Both structs are checked before unwrapping because a default ReadOnlyList would
        // otherwise fail later with NullReferenceException instead of a named argument error.
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid, nameof(list));
        Guard.ThrowIf.Argument.IsStructNotInitialized(listToCompare.IsValid, nameof(listToCompare));

        return SequenceContainsSameElements(list, listToCompare.AsReadOnly(), comparer);
    }

    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public static bool SequenceContainsSameElements<T>(this ReadOnlyList<T> readOnlyList,
        ConstantList<T> constantListToCompare, IEqualityComparer<T>? comparer = null)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(readOnlyList.IsValid, nameof(readOnlyList));
        Guard.ThrowIf.Argument.IsStructNotInitialized(constantListToCompare.IsValid, nameof(constantListToCompare));

        return SequenceContainsSameElements(readOnlyList, constantListToCompare.AsReadOnly(), comparer);
    }

    /// <remarks>THROWS: <see cref="ArgumentNullException" />.</remarks>
    public static bool SequenceContainsSameElements<T>(this ReadOnlyList<T> list, IEnumerable<T> sequenceToCompare,
        IEqualityComparer<T>? comparer = null)
    {
        // The sequence is checked first, so when both arguments are bad the null sequence is
        // reported.
        Guard.ThrowIf.Argument.IsNull(sequenceToCompare);
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid, nameof(list));

        // This calls the IReadOnlyList extension, not this method again, because AsReadOnly
        // returns the wrapped interface.
        return list.AsReadOnly().SequenceContainsSameElements(sequenceToCompare, comparer);
    }
}
