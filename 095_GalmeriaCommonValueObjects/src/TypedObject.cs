/*
 * Pairs a non-null value with a type and compares both. Equality needs the same Type and
 * Value.Equals, so a boxed 5 stored under typeof(int) differs from the same 5 under
 * typeof(object). The hash combines the type and the value to match this.
 */
namespace Galmeria.CommonValueObjects;

/// <summary>
/// A value together with the type it is stored and compared as.
/// </summary>
public sealed class TypedObject : IEquatable<TypedObject>
{
    public TypedObject(object value, Type type)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(type);

        Value = value;
        Type = type;
    }

    public object Value { get; }

    public Type Type { get; }

    public bool Equals(TypedObject? other) => other is not null && Type == other.Type && Value.Equals(other.Value);

    public override bool Equals(object? obj) => obj is TypedObject other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Type, Value);

    public override string ToString() => $"{Value} ({Type.Name})";
}
