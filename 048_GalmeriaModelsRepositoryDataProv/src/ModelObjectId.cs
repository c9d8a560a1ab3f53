/*
 * Wraps a Guid as the id of an object within one model, with equality and hashing taken straight
 * from the Guid.
 */
using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of an object inside its model.
/// </summary>
public readonly struct ModelObjectId : IEquatable<ModelObjectId>
{
    public static readonly ModelObjectId Null = new(Guid.Empty);

    private readonly Guid _value;

    public ModelObjectId(Guid value)
    {
        _value = value;
    }

    public Guid ToGuid() => _value;

    /// <summary>
    /// True only when the value equals the one Null was built from, so two ids that compare equal
    /// are either both null or neither.
    /// </summary>
    public bool IsNull => Equals(Null);

    public bool Equals(ModelObjectId other) => _value.Equals(other._value);

    public override bool Equals(object? obj) => obj is ModelObjectId id && Equals(id);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(ModelObjectId left, ModelObjectId right) => left.Equals(right);

    public static bool operator !=(ModelObjectId left, ModelObjectId right) => !left.Equals(right);

    [Localizable(false)]
    public override string ToString() => _value.ToString();
}
