/*
 * A read-only typed wrapper for a predefined family in a view context, exposing the id, the facade
 * and the wrapped object. An implicit conversion gives the untyped ReadOnlyViewFamily. Equality
 * and hash codes come only from the wrapped object.
 */
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ReadOnlyViewPredefinedFamily<TFacade>
    : IEquatable<ReadOnlyViewPredefinedFamily<TFacade>>, IReadOnlyPredefinedFamily<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    private readonly IReadOnlyPredefinedFamily _value;

    public ReadOnlyViewPredefinedFamily(IReadOnlyPredefinedFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        _value = value;
    }

    public FamilyId Id => _value.Id;

    public TFacade Facade() => _value.As<TFacade>();

    public IReadOnlyPredefinedFamily AsRepositoryObject() => _value;

    /// <summary>
    /// The view family is built over the same wrapped read-only object, with no copy or extra
    /// conversion.
    /// </summary>
    public static implicit operator ReadOnlyViewFamily(
        ReadOnlyViewPredefinedFamily<TFacade> predefinedFamily) =>
        new(predefinedFamily._value);

    public bool Equals(ReadOnlyViewPredefinedFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ReadOnlyViewPredefinedFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(
        ReadOnlyViewPredefinedFamily<TFacade> left,
        ReadOnlyViewPredefinedFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(
        ReadOnlyViewPredefinedFamily<TFacade> left,
        ReadOnlyViewPredefinedFamily<TFacade> right) =>
        !(left == right);
}
