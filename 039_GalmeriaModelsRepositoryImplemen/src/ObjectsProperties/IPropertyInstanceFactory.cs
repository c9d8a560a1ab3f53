using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Creates the property instance of a family for one of its property descriptions.
/// </summary>
public interface IPropertyInstanceFactory
{
    IPropertyInstance CreatePropertyInstance(IRepositoryConnectionDataAccess connectionDataAccess, FamilyId familyId, IPropertyDescription propertyDescription);
}
