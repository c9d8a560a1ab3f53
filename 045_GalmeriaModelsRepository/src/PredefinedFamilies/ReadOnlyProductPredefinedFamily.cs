/*
 * A read-only typed wrapper for a product's predefined family. It offers the id, the facade, typed
 * property reads, a validity flag and a facade test. It converts implicitly to the untyped
 * ReadOnlyProductFamily over the same wrapped object. Equality and hashing depend only on that
 * object.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ReadOnlyProductPredefinedFamily<TFacade>
    : IEquatable<ReadOnlyProductPredefinedFamily<TFacade>>, IReadOnlyPredefinedFamily<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    private readonly IReadOnlyPredefinedFamily _value;

    public ReadOnlyProductPredefinedFamily(IReadOnlyPredefinedFamily predefinedFamily)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
        _value = predefinedFamily;
    }

    public FamilyId Id => _value.Id;

    /// <summary>
    /// The constructor rejects null, so this is false only for a default instance of the struct,
    /// which never ran the constructor.
    /// </summary>
    public bool IsValid => !(_value is null);

    public IReadOnlyPredefinedFamily AsRepositoryObject() => _value;

    public TFacade Facade() => _value.As<TFacade>();

    /// <summary>
    /// A null field id is rejected before the typed lookup is delegated.
    /// </summary>
    public IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        return _value.GetProperty<T>(fieldId);
    }

    public static implicit operator ReadOnlyProductFamily(
        ReadOnlyProductPredefinedFamily<TFacade> predefinedFamily) =>
        new(predefinedFamily._value);

    /// <summary>
    /// Reports whether the wrapped family can be viewed as TNewFacade and discards the cast result,
    /// so the wrapper's own facade type does not change. TNewFacade only has to be a class, not a
    /// predefined facade.
    /// </summary>
    public bool TryCast<TNewFacade>() where TNewFacade : class =>
        _value.TryCast<TNewFacade>(out _);

    public bool Equals(ReadOnlyProductPredefinedFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ReadOnlyProductPredefinedFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(
        ReadOnlyProductPredefinedFamily<TFacade> left,
        ReadOnlyProductPredefinedFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(
        ReadOnlyProductPredefinedFamily<TFacade> left,
        ReadOnlyProductPredefinedFamily<TFacade> right) =>
        !(left == right);
}
