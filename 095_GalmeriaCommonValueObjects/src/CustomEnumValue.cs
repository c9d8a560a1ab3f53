namespace Galmeria.CommonValueObjects;

/// <summary>
/// One item of a user-defined enumeration, kept as its text.
/// </summary>
public sealed record CustomEnumValue
{
    public static readonly CustomEnumValue Empty = new(string.Empty);

    public CustomEnumValue(string value)
    {
        Guard.ThrowIf.Argument.IsNull(value);

        Value = value;
    }

    public string Value { get; }

    public override string ToString() => Value;
}
