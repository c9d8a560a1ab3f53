/*
 * A typed wrapper over a predefined family that is transient and not attached. Its one operation
 * opens the family for editing with ignoreLocks set to true, unlike the EditableFacade members of
 * the other wrappers, which pass false. Equality and hash codes come only from the wrapped object.
 */
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ProductInstancePredefinedNotAttachedTransientFamily<TFacade>
    : IEquatable<ProductInstancePredefinedNotAttachedTransientFamily<TFacade>>,
    IPredefinedNotAttachedTransientFamily<TFacade> where TFacade : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Set only by the constructor, which rejects null.
    /// </summary>
    private readonly IPredefinedFamily _value;

    public ProductInstancePredefinedNotAttachedTransientFamily(IPredefinedFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        _value = value;
    }

    public IFamilyFacadePropertiesSetter<TFacade> EditableFacadeWithLockIgnoring() =>
        _value.AsEditable<TFacade>(ignoreLocks: true);

    public bool Equals(ProductInstancePredefinedNotAttachedTransientFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ProductInstancePredefinedNotAttachedTransientFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(
        ProductInstancePredefinedNotAttachedTransientFamily<TFacade> left,
        ProductInstancePredefinedNotAttachedTransientFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(
        ProductInstancePredefinedNotAttachedTransientFamily<TFacade> left,
        ProductInstancePredefinedNotAttachedTransientFamily<TFacade> right) =>
        !(left == right);
}
