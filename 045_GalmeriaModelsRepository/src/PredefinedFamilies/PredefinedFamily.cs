/*
 * A typed wrapper that pairs one repository predefined family with the facade type TFacade it is
 * viewed through. Reads and edits go straight to the wrapped object: Facade casts it,
 * EditableFacade opens it for editing with ignoreLocks false, and AsReadOnly or the implicit
 * conversion produce the read-only counterpart. Equality and hashing come only from the wrapped
 * object, so two wrappers over the same family compare equal.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

public readonly struct PredefinedFamily<TFacade> :
    IPredefinedFamily<TFacade>, IEquatable<PredefinedFamily<TFacade>> where TFacade : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// The constructor rejects null, so this is null only in a default instance of the struct.
    /// </summary>
    private readonly IPredefinedFamily _value;

    public PredefinedFamily(IPredefinedFamily value)
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        _value = value;
    }

    public FamilyId Id => _value.Id;

    public IPredefinedFamily AsRepositoryObject() => _value;

    public bool TryGetFamilyOwner(out OneOfFamilyOwners familyOwner) =>
        _value.TryGetFamilyOwner(out familyOwner);

    public TFacade Facade() => _value.As<TFacade>();

    /// <summary>
    /// A presence carries only the family id and the facade type, not the family object itself.
    /// </summary>
    public Presence<TFacade> AsPresence() => new(Id, typeof(TFacade));

    public IFamilyFacadePropertiesSetter<TFacade> EditableFacade() =>
        _value.AsEditable<TFacade>(ignoreLocks: false);

    public ReadOnlyPredefinedFamily<TFacade> AsReadOnly() =>
        new(_value.AsReadOnly());

    public static implicit operator ReadOnlyPredefinedFamily<TFacade>(
        PredefinedFamily<TFacade> predefinedFamily) =>
        predefinedFamily.AsReadOnly();

    public bool Equals(PredefinedFamily<TFacade> other) =>
        _value.Equals(other._value);

    public override bool Equals(object? obj) =>
        obj is PredefinedFamily<TFacade> other && Equals(other);

    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(PredefinedFamily<TFacade> left, PredefinedFamily<TFacade> right) =>
        left.Equals(right);

    public static bool operator !=(PredefinedFamily<TFacade> left, PredefinedFamily<TFacade> right) =>
        !(left == right);
}
