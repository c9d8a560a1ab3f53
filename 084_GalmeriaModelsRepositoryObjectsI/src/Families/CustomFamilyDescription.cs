/*
 * Describes a user-defined family as a repository root object. Its data record stores the facade
 * id, option type, name and a collection of custom property descriptions, while the other family
 * traits are fixed constants. Property descriptions are added by creating an element in the
 * collection and then initializing it through the init interface. Removal, update and lookup find
 * an element by its PropertyId. Each CreateFamily overload asks the connection for a new
 * ICustomFamily and calls Initialize with this description, linking the family to the properties
 * defined here.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

[DataType("CustomFamilyDescription")]
internal sealed class CustomFamilyDescription : RepositoryRootObject<CustomFamilyDescriptionData>, ICustomFamilyDescription, IReadOnlyCustomFamilyDescription
{
    public CustomFamilyDescription(
        InstanceId id,
        IRepositoryConnectionDataAccess connectionDataAccess,
        IDataDescriptor<CustomFamilyDescription, CustomFamilyDescriptionData, ICustomFamilyDescription, IReadOnlyCustomFamilyDescription> dataDescriptor) :
        base(id, connectionDataAccess, dataDescriptor)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(connectionDataAccess)
            ;

        Guard
            .ThrowIf
            .Argument
            .IsNull(dataDescriptor)
            ;
    }

    /// <summary>
    /// Read from and written to the Data.FamilyId field. The setter rejects null, but the getter
    /// returns whatever the field holds.
    /// </summary>
    public FamilyFacadeId FacadeId
    {
        get => GetValue<FamilyFacadeId>(Data.FamilyId);

        set
        {
            Guard
                .ThrowIf
                .Argument
                .IsNull(value)
                ;

            SetValue(Data.FamilyId, value);
        }
    }

    /// <summary>
    /// Matches the ICustomFamily type that both CreateFamily overloads ask the connection to
    /// create.
    /// </summary>
    public Type FamilyType => typeof(ICustomFamily);

    public CustomOptionType OptionType
    {
        get => GetValue<CustomOptionType>(Data.OptionType);
        set => SetValue(Data.OptionType, value);
    }

    public string Name
    {
        get => GetValue<string>(Data.Name);

        set
        {
            Guard
                .ThrowIf
                .Argument
                .IsNull(value)
                ;

            SetValue(Data.Name, value);
        }
    }

    /// <summary>
    /// These traits are constants rather than data fields, so every custom family description
    /// reports the same values and they cannot be changed per instance.
    /// </summary>
    public bool IsNecessary => false;

    public FamilyAccessibility Accessibility => FamilyAccessibility.LocalPrototype;

    public bool DisallowCyclicDependenciesAtComponentLevel => false;

    public bool IsSingleFamily => true;

    /// <summary>
    /// Mutable view used by add, remove, update and internal lookup. Properties below reads the
    /// same Data.CustomProperties field, but only as read-only references.
    /// </summary>
    private IReferenceCollection<IRepositoryPropertyDescription> CustomProperties =>
        GetCollection<IRepositoryPropertyDescription, IReadOnlyRepositoryPropertyDescription>(Data.CustomProperties);

    public IEnumerable<IPropertyDescription> Properties =>
        GetCollectionReadOnlyReferences<IRepositoryPropertyDescription, IReadOnlyRepositoryPropertyDescription>(Data.CustomProperties);

    public IRepositoryPropertyDescription AddPropertyDescription(string name, TypeDefinitionId propertyType)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(propertyType);

        Guard
            .ThrowIf
            .Argument
            .IsNull(name);

        // Each call gets a fresh GUID string as the property id and a null category. Calling it
        // twice with the same name therefore adds two distinct properties.
        return AddPropertyDescription(new DataValueFieldId(Guid.NewGuid().ToString()), propertyType, name);
    }

    public IRepositoryPropertyDescription AddPropertyDescription(DataValueFieldId propertyId, TypeDefinitionId propertyType, string name, string? categoryName = null)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(name);

        Guard
            .ThrowIf
            .Argument
            .IsNull(propertyType);

        Guard
            .ThrowIf
            .Argument
            .IsNull(propertyId);

        // New adds an empty element to the collection. The Init call must follow so the element
        // gets its id, type, name and optional category before anyone reads it.
        var property = CustomProperties.New<IRepositoryPropertyDescription>();
        ((IRepositoryPropertyDescriptionInit)property).Init(propertyId, propertyType, name, categoryName);

        return property;
    }

    public IReadOnlyCustomFamilyDescription AsReadOnly() => this;

    /// <summary>
    /// Returns false, rather than throwing, when no property has this id. In that case the
    /// collection is left unchanged.
    /// </summary>
    public bool TryRemovePropertyDescription(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId);

        var property = TryGetRepositoryPropertyDescription(fieldId);
        if (property == null)
        {
            return false;
        }

        CustomProperties.Remove(property);
        return true;
    }

    public void UpdatePropertyDescription(DataValueFieldId propertyId, string newName, string newCategoryName, string newClarification, IReadOnlyList<CustomEnumValue>? rangeValidValues)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(newCategoryName);

        Guard
            .ThrowIf
            .Argument
            .IsNull(newName);

        Guard
            .ThrowIf
            .Argument
            .IsNull(propertyId);

        Guard
            .ThrowIf
            .Argument
            .IsNull(newClarification);

        // Searches the mutable collection. If no property has this id, the Variable guard below
        // throws, so the update never fails silently.
        var property = TryGetRepositoryPropertyDescription(propertyId);

        Guard
            .ThrowIf
            .Variable
            .IsNull(property);

        property.Name = newName;
        property.CategoryName = newCategoryName;
        property.Clarification = newClarification;
        // A null range is stored as an empty array, so passing null clears any previous
        // valid-value list.
        property.RangeValidValues = rangeValidValues ?? ImmutableArray<CustomEnumValue>.Empty;
    }

    public IPropertyDescription GetPropertyDescription(DataValueFieldId fieldId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId)
            ;

        // First throws InvalidOperationException when no property has this id. Callers that expect
        // a miss should use TryGetPropertyDescription instead.
        var propertyDescription = Properties.First(x => x.PropertyId == fieldId);

        Guard
            .ThrowIf
            .Variable
            .IsNull(propertyDescription)
            ;

        return propertyDescription;
    }

    public bool TryGetPropertyDescription(DataValueFieldId fieldId, [MaybeNullWhen(false)] out IPropertyDescription propertyDescription)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(fieldId);

        // FirstOrDefault yields null on a miss, so the result doubles as the found flag.
        propertyDescription = Properties.FirstOrDefault(x => x.PropertyId == fieldId);
        return propertyDescription != null;
    }

    private IRepositoryPropertyDescription? TryGetRepositoryPropertyDescription(DataValueFieldId fieldId) =>
        CustomProperties.FirstOrDefault(
          x => x.PropertyId == fieldId);

    /// <summary>
    /// Creates the family under the given model id. The overload below instead lets the caller
    /// choose the new object's id.
    /// </summary>
    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, ModelId modelId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(connection)
            ;

        var family = connection.NewObject<ICustomFamily>(modelId);
        family.Initialize(this);

        return family;
    }

    public IFamily CreateFamily(IRepositoryConnectionDataAccess connection, RepositoryObjectId targetId)
    {
        Guard
            .ThrowIf
            .Argument
            .IsNull(targetId)
            ;

        Guard
            .ThrowIf
            .Argument
            .IsNull(connection)
            ;

        var family = connection.NewObjectWithTargetId<ICustomFamily>(targetId);
        family.Initialize(this);

        return family;
    }
}
