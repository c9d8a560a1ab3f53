/*
 * A typed wrapper for a transient predefined family in a product-instance context. It exposes the
 * family id, the facade id read from the family's description, and property lookup. Editing has
 * two routes: AsEditable, where the caller chooses the lock handling, and TransientEditableFacade,
 * which uses the wrapped object's separate transient editing call. Equality depends only on the
 * wrapped object.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct ProductInstancePredefinedTransientFamily<TFacade>
    : IEquatable<ProductInstancePredefinedTransientFamily<TFacade>>, IPredefinedTransientFamily<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    private readonly IPredefinedFamily _value;

    public FamilyId Id => _value.Id;

    /// <summary>
    /// Read through FamilyDescription on each access; the struct keeps no copy.
    /// </summary>
    public FamilyFacadeId FacadeId => _value.FamilyDescription.FacadeId;

    public IPredefinedFamily AsRepositoryObject() => _value;

    public IFamilyFacadePropertiesSetter<TFacade> AsEditable(bool ignoreLocks = false) =>
        _value.AsEditable<TFacade>(ignoreLocks);

    public IPropertyInstance GetProperty(DataValueFieldId fieldId)
    {
        // A null id fails here as an argument error before it reaches the wrapped family.
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        return _value.GetProperty(fieldId);
    }

    public TFacade Facade() => _value.As<TFacade>();

    public Presence<TFacade> AsPresence() => new(Id, typeof(TFacade));

    public IFamilyFacadePropertiesSetter<TFacade> TransientEditableFacade() =>
        _value.AsTransientEditable<TFacade>();

    public IEnumerable<IPropertyInstance> GetProperties() => _value.GetProperties();

    public ProductInstancePredefinedTransientFamily(IPredefinedFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        _value = value;
    }

    public bool Equals(ProductInstancePredefinedTransientFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is ProductInstancePredefinedTransientFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(
        ProductInstancePredefinedTransientFamily<TFacade> left,
        ProductInstancePredefinedTransientFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(
        ProductInstancePredefinedTransientFamily<TFacade> left,
        ProductInstancePredefinedTransientFamily<TFacade> right) =>
        !(left == right);
}
