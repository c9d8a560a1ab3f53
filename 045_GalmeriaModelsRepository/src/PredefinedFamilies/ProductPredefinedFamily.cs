/*
 * A typed wrapper for a predefined family owned by a product. It converts implicitly to the
 * untyped ProductFamily and to read-only forms. It also reports the owning product, gives typed
 * and untyped property access, and can be re-wrapped under another facade type. Every member
 * forwards to the one wrapped IPredefinedFamily, so the wrapper holds no state of its own and
 * equality reduces to that object's equality.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ProductPredefinedFamily<TFacade> :
    IEquatable<ProductPredefinedFamily<TFacade>>, IPredefinedFamily<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    private readonly IPredefinedFamily _value;

    public ProductPredefinedFamily(IPredefinedFamily predefinedFamily)
    {
        Guard.ThrowIf.Argument.IsNull(predefinedFamily, nameof(predefinedFamily));
        _value = predefinedFamily;
    }

    public static implicit operator ProductFamily(
        ProductPredefinedFamily<TFacade> predefinedFamily) =>
        new(predefinedFamily._value);

    /// <summary>
    /// The read-only conversion passes the result of AsReadOnly, while the ProductFamily conversion
    /// above passes the mutable object.
    /// </summary>
    public static implicit operator ReadOnlyProductFamily(
        ProductPredefinedFamily<TFacade> predefinedFamily) =>
        new(predefinedFamily._value.AsReadOnly());

    public static implicit operator ReadOnlyProductPredefinedFamily<TFacade>(
        ProductPredefinedFamily<TFacade> predefinedFamily) => predefinedFamily.AsReadOnly();

    public FamilyId Id => _value.Id;

    public FamilyFacadeId FacadeId => _value.FamilyDescription.FacadeId;

    public IPredefinedFamily AsRepositoryObject() => _value;

    public IFamilyDescription FamilyDescription => _value.FamilyDescription;

    /// <summary>
    /// Narrows the general owner to a product. When the wrapped family reports an owner, AsProduct
    /// converts it and true is returned. Otherwise the out value is null and false is returned,
    /// which the MaybeNullWhen attribute tells the nullable analysis.
    /// </summary>
    public bool TryGetFamilyOwner([MaybeNullWhen(false)] out IProduct familyOwner)
    {
        if (_value.TryGetFamilyOwner(out var familyOwnerValue))
        {
            familyOwner = familyOwnerValue.AsProduct();
            return true;
        }

        familyOwner = null;
        return false;
    }

    public IFamilyFacadePropertiesSetter<TFacade> EditableFacade() =>
        _value.AsEditable<TFacade>(ignoreLocks: false);

    public TFacade Facade() => _value.As<TFacade>();

    public Presence<TFacade> AsPresence() => new(Id, typeof(TFacade));

    public ReadOnlyProductPredefinedFamily<TFacade> AsReadOnly() =>
        new(_value.AsReadOnly());

    /// <summary>
    /// This overload returns a property typed as T, leaving the type check to the wrapped family.
    /// The overload below returns the untyped instance.
    /// </summary>
    public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        // Both property lookups reject a null field id before delegating.
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        return _value.GetProperty<T>(fieldId);
    }

    public IPropertyInstance GetProperty(DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        return _value.GetProperty(fieldId);
    }

    public IEnumerable<IPropertyInstance> GetProperties() => _value.GetProperties();

    public ProductPredefinedFamily<TNewFacade> AsPredefined<TNewFacade>()
        where TNewFacade : class, IPredefinedFamilyFacade => new(_value);

    public bool Equals(ProductPredefinedFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ProductPredefinedFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(ProductPredefinedFamily<TFacade> left,
        ProductPredefinedFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(ProductPredefinedFamily<TFacade> left,
        ProductPredefinedFamily<TFacade> right) =>
        !(left == right);
}
