/*
 * Base class for family objects, whose property definitions come from the FamilyDescription that
 * Initialize sets. Property instances are created on demand by GetPropertyInstance and cached in
 * _propertyInstances keyed by field id, so later lookups reuse the same instance. Every property
 * lookup therefore depends on Initialize having linked a description first. Owner queries are
 * forwarded to the connection using this family's Id.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

public abstract partial class Family<TFamilyData, TFamilyDescription> : RepositoryObject<TFamilyData>, IFamily, IReadOnlyFamily
    where TFamilyDescription : IFamilyDescription
    where TFamilyData : FamilyData, new()
{
    /// <summary>
    /// Wraps the base object id in a FamilyId, hiding the inherited Id. Owner queries are made with
    /// this wrapped id.
    /// </summary>
    public new FamilyId Id => new(base.Id);

    public void Initialize(TFamilyDescription familyDescription)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(familyDescription)
            ;

        SetFamilyDescription(familyDescription);
    }

    public bool TryGetFamilyOwnerKind(out FamilyOwnerKind familyOwnerKind) =>
         ConnectionDataAccess.TryGetFamilyOwnerKind(Id, out familyOwnerKind);

    public bool TryGetFamilyOwner(out OneOfFamilyOwners familyOwner) =>
         ConnectionDataAccess.TryGetFamilyOwner(Id, out familyOwner);

    public bool ContainsProperty(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId)
            ;

        // Only the existence of the description matters here, so the found value is discarded.
        return FamilyDescription.TryGetPropertyDescription(fieldId, out var f);
    }

    /// <summary>
    /// Yields one instance per described property, in description order. Each goes through
    /// GetProperty, so the instances are created once and then cached.
    /// </summary>
    IEnumerable<IPropertyInstance> IFamily.GetProperties() =>
        FamilyDescription.Properties.Select(propertyId => GetProperty(propertyId.PropertyId));

    IEnumerable<IReadOnlyPropertyInstance> IReadOnlyFamily.GetProperties() =>
        FamilyDescription.Properties.Select(propertyId => GetProperty(propertyId.PropertyId).ToReadOnly());

    public IPropertyInstance<T> GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId);

        return GetProperty(fieldId).AsProperty<T>();
    }

    /// <summary>
    /// Has three outcomes. A cached instance is evaluated directly. A field unknown to the
    /// description returns the type definition's default for T, without caching or throwing; for
    /// example, an unknown field read as T = int yields whatever the schema reports as the int
    /// default. Otherwise a new instance is created, cached and then evaluated.
    /// </summary>
    public T EvaluateProperty<T>(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId)
            ;

        if (_propertyInstances.TryGetValue(fieldId, out var cacheRecord))
            return cacheRecord.AsProperty<T>().Evaluate().Value;


        if (!FamilyDescription.TryGetPropertyDescription(fieldId, out var propertyDescription))
        {
            return (T)ConnectionDataAccess
                            .TypeDefinitionSchema.GetTypeDefinition(typeof(T))
                            .GetDefaultValue();
        }

        cacheRecord = GetPropertyInstance(Id, propertyDescription);
        _propertyInstances.Add(fieldId, cacheRecord);

        return cacheRecord.AsProperty<T>().Evaluate().Value;
    }

    IReadOnlyPropertyInstance<T> IReadOnlyFamily.GetProperty<T>(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId);

        return GetProperty<T>(fieldId).ToReadOnly();
    }

    IReadOnlyPropertyInstance IReadOnlyFamily.GetProperty(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId);

        return GetProperty(fieldId).ToReadOnly();
    }

    public IPropertyInstance GetProperty(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId)
            ;

        if (_propertyInstances.TryGetValue(fieldId, out var cacheRecord))
            return cacheRecord;

        // Unlike EvaluateProperty, an unknown field is not defaulted here. GetPropertyDescription
        // throws before anything is cached.
        cacheRecord = GetPropertyInstance(Id, FamilyDescription.GetPropertyDescription(fieldId));
        _propertyInstances.Add(fieldId, cacheRecord);

        return cacheRecord;
    }

    public IReadOnlyFamily AsReadOnly() => this;


}
