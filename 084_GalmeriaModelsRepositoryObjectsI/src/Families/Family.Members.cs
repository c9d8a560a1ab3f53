using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

/// <summary>
/// What each kind of family supplies (its description, property order and facades), and the
/// property instances that Family.cs caches per field id.
/// </summary>
public abstract partial class Family<TFamilyData, TFamilyDescription>
{
    private readonly Dictionary<DataValueFieldId, IPropertyInstance> _propertyInstances = new();

    protected Family(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<TFamilyData> dataDescriptor)
        : base(id, connectionDataAccess, dataDescriptor)
    {
    }

    public abstract IFamilyDescription FamilyDescription { get; }

    public abstract IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder { get; set; }

    public abstract TFacade As<TFacade>() where TFacade : class;

    protected abstract void SetFamilyDescription(TFamilyDescription familyDescription);

    private IPropertyInstance GetPropertyInstance(FamilyId familyId, IPropertyDescription propertyDescription) =>
        ConnectionDataAccess.CreatePropertyInstance(familyId, propertyDescription);
}
