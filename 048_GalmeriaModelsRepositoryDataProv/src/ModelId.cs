using System.ComponentModel;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Id of a model (a product's data set) in the repository; a reference type, callers check it for null.
/// </summary>
public sealed class ModelId : IEquatable<ModelId>
{
    private readonly Guid _value;

    public ModelId(Guid value)
    {
        _value = value;
    }

    public Guid ToGuid() => _value;

    public bool Equals(ModelId? other) => other is not null && _value.Equals(other._value);

    public override bool Equals(object? obj) => obj is ModelId id && Equals(id);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(ModelId? left, ModelId? right) => left?.Equals(right) ?? right is null;

    public static bool operator !=(ModelId? left, ModelId? right) => !(left == right);

    [Localizable(false)]
    public override string ToString() => _value.ToString();
}
