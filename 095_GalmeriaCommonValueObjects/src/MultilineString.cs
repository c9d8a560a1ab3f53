namespace Galmeria.CommonValueObjects;

/// <summary>
/// A text value that may span several lines.
/// </summary>
public sealed record MultilineString
{
    public static readonly MultilineString Empty = new(string.Empty);

    public MultilineString(string value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        Value = value;
    }

    public string Value { get; }

    /// <summary>
    /// The lines joined by a space.
    /// </summary>
    public string ToSingleLineString() => ToSingleLineStringWithSeparator(" ");

    /// <summary>
    /// The lines (split at "\r\n", "\n" or "\r") joined by the separator.
    /// </summary>
    public string ToSingleLineStringWithSeparator(string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);

        return string.Join(separator, Value.Split(["\r\n", "\n", "\r"], StringSplitOptions.None));
    }

    public override string ToString() => Value;
}
