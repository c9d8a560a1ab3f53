/*
 * A read-only typed wrapper over a predefined family that offers only the id, the wrapped
 * read-only object and the facade cast to TFacade. It has no editing member. Equality and hash
 * codes come only from the wrapped object, so wrappers over the same family compare equal.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ReadOnlyPredefinedFamily<TFacade> : IReadOnlyPredefinedFamily<TFacade>,
    IEquatable<ReadOnlyPredefinedFamily<TFacade>>
    where TFacade : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Set only by the constructor, which rejects null.
    /// </summary>
    private readonly IReadOnlyPredefinedFamily _value;

    public ReadOnlyPredefinedFamily(IReadOnlyPredefinedFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        _value = value;
    }

    public FamilyId Id => _value.Id;

    public IReadOnlyPredefinedFamily AsRepositoryObject() => _value;

    public TFacade Facade() => _value.As<TFacade>();

    public bool Equals(ReadOnlyPredefinedFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ReadOnlyPredefinedFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(
        ReadOnlyPredefinedFamily<TFacade> left,
        ReadOnlyPredefinedFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(
        ReadOnlyPredefinedFamily<TFacade> left,
        ReadOnlyPredefinedFamily<TFacade> right) =>
        !(left == right);
}
