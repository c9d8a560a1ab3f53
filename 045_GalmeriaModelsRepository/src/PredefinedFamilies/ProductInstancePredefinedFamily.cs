/*
 * A typed wrapper for a predefined family in a product-instance context, holding one
 * IPredefinedFamily and exposing it through the facade type TFacade. Besides facade reads and
 * editing with ignoreLocks false, it converts implicitly to the untyped ProductInstanceFamily and
 * to two read-only forms, each built from the same wrapped object. AsPredefined re-wraps that
 * object under another facade type. Equality compares the wrapped object alone.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ProductInstancePredefinedFamily<TFacade> :
    IEquatable<ProductInstancePredefinedFamily<TFacade>>,
    IPredefinedFamily<TFacade> where TFacade : class, IPredefinedFamilyFacade
{
    private readonly IPredefinedFamily _value;

    public FamilyId Id => _value.Id;

    public IPredefinedFamily AsRepositoryObject() => _value;

    public TFacade Facade() => _value.As<TFacade>();

    public Presence<TFacade> AsPresence() => new(Id, typeof(TFacade));

    public ProductInstancePredefinedFamily<TNewFacade> AsPredefined<TNewFacade>()
        where TNewFacade : class, IPredefinedFamilyFacade => new(_value);

    public IFamilyFacadePropertiesSetter<TFacade> EditableFacade() =>
        _value.AsEditable<TFacade>(ignoreLocks: false);

    public static implicit operator ProductInstanceFamily(
        ProductInstancePredefinedFamily<TFacade> predefinedFamily) =>
        new(predefinedFamily._value);

    public static implicit operator ReadOnlyProductInstanceFamily(
        ProductInstancePredefinedFamily<TFacade> predefinedFamily) =>
        new(predefinedFamily._value.AsReadOnly());

    public static implicit operator ReadOnlyProductInstancePredefinedFamily<TFacade>(
        ProductInstancePredefinedFamily<TFacade> predefinedFamily) =>
        predefinedFamily.AsReadOnly();

    public ReadOnlyProductInstancePredefinedFamily<TFacade> AsReadOnly() =>
        new(_value.AsReadOnly());

    public ProductInstancePredefinedFamily(IPredefinedFamily predefinedFamily)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
        _value = predefinedFamily;
    }

    public bool Equals(ProductInstancePredefinedFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ProductInstancePredefinedFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(
        ProductInstancePredefinedFamily<TFacade> left,
        ProductInstancePredefinedFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(
        ProductInstancePredefinedFamily<TFacade> left,
        ProductInstancePredefinedFamily<TFacade> right) =>
        !(left == right);
}
