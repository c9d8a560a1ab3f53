using System.Collections;

namespace Galmeria.CommonValueObjects;

/// <summary>
/// The values a property may take (e.g. the CustomEnumValue items of a custom enum), kept as a snapshot.
/// </summary>
public sealed class RangeValues
{
    public static readonly RangeValues Empty = new(Array.Empty<object>());

    /// <summary>
    /// A null list (a property without a defined range) gives an empty range.
    /// </summary>
    public RangeValues(IEnumerable? values)
    {
        Values = values is null ? Array.Empty<object>() : values.Cast<object>().ToArray();
    }

    public IReadOnlyList<object> Values { get; }

    public override string ToString() => $"[{string.Join(", ", Values)}]";
}
