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

    public override string ToString() => Value;
}
