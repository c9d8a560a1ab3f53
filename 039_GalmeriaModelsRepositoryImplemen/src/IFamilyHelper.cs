using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// Family lookups that the connection data access hands on: the facade id and the owner of a family.
/// </summary>
public interface IFamilyHelper
{
    FamilyFacadeId GetFamilyFacadeId(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess);

    bool TryGetFamilyOwnerKind(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out FamilyOwnerKind familyOwnerKind);

    bool TryGetFamilyOwner(FamilyId familyId, IRepositoryConnectionDataAccess dataAccess, out OneOfFamilyOwners familyOwner);
}
