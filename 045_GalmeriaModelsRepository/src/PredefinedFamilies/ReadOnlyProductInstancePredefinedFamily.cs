/*
 * A read-only typed wrapper for a predefined family in a product-instance context. It gives typed
 * read-only property access, the facade and a presence. It converts implicitly to the untyped
 * ReadOnlyProductInstanceFamily by passing the same wrapped object along. Equality and hashing
 * depend only on that object.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ReadOnlyProductInstancePredefinedFamily<TFacade>
    : IEquatable<ReadOnlyProductInstancePredefinedFamily<TFacade>>, IReadOnlyPredefinedFamily<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    private readonly IReadOnlyPredefinedFamily _value;

    public IReadOnlyPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        // A null field id fails here as an argument error before reaching the wrapped family.
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        return _value.GetProperty<T>(fieldId);
    }

    public FamilyId Id => _value.Id;

    public IReadOnlyPredefinedFamily AsRepositoryObject() => _value;

    public TFacade Facade() => _value.As<TFacade>();

    /// <summary>
    /// The presence holds only the id and the facade type.
    /// </summary>
    public Presence<TFacade> AsPresence() => new(Id, typeof(TFacade));

    /// <summary>
    /// The wrapped object is already read-only, so it is passed on without another AsReadOnly call.
    /// </summary>
    public static implicit operator ReadOnlyProductInstanceFamily(
        ReadOnlyProductInstancePredefinedFamily<TFacade> predefinedFamily) =>
        new(predefinedFamily._value);

    public ReadOnlyProductInstancePredefinedFamily(IReadOnlyPredefinedFamily predefinedFamily)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
        _value = predefinedFamily;
    }

    public bool Equals(ReadOnlyProductInstancePredefinedFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ReadOnlyProductInstancePredefinedFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(
        ReadOnlyProductInstancePredefinedFamily<TFacade> left,
        ReadOnlyProductInstancePredefinedFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(
        ReadOnlyProductInstancePredefinedFamily<TFacade> left,
        ReadOnlyProductInstancePredefinedFamily<TFacade> right) =>
        !(left == right);
}
