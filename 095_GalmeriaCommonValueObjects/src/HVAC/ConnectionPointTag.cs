/*
 * Wraps an int with value equality. Two tags are equal exactly when their ints are, and the hash
 * is the int itself. ToString uses the invariant culture, so a tag formats the same way in every
 * locale.
 */
namespace Galmeria.HVAC.ValueObjects;

/// <summary>
/// Tag of a connection point; the default tag is 0.
/// </summary>
public readonly struct ConnectionPointTag : IEquatable<ConnectionPointTag>
{
    public ConnectionPointTag(int value)
    {
        Value = value;
    }

    public int Value { get; }

    public bool Equals(ConnectionPointTag other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is ConnectionPointTag other && Equals(other);

    public override int GetHashCode() => Value;

    public static bool operator ==(ConnectionPointTag left, ConnectionPointTag right) => left.Equals(right);

    public static bool operator !=(ConnectionPointTag left, ConnectionPointTag right) => !left.Equals(right);

    public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
