/*
 * Places every predefined family under one fixed model id. A description's object id pairs that
 * model id with its facade id converted to a Guid, so equal facade ids always give equal object
 * ids. IsTransientFamily checks a family id by comparing its model id with the same constant.
 */
using Galmeria.ModelsRepository.Families;

using Galmeria.ModelsRepository.Implementation.FamilyFacades;

namespace Galmeria.ModelsRepository.Implementation.Initialization;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPredefinedTransientFamilyIdProvider : IConcurrentPredefinedTransientFamilyIdProvider,
    IConcurrentTransientFamilyIdentificationService
{
    /// <summary>
    /// Every transient id produced here, and every IsTransientFamily test, depends on this value
    /// staying the same.
    /// </summary>
    private static readonly ModelId ConfigurationModelId =
        new ModelId(new Guid("12DF37F7-7679-44B8-8569-9D8F3DC16890"));

    public RepositoryObjectId GetObjectId(PredefinedFamilies.IPredefinedFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription);
        return new RepositoryObjectId(
            ConfigurationModelId,
            new ModelObjectId((Guid)familyDescription.FacadeId));
    }

    public ModelId GetModelId()
    {
        return ConfigurationModelId;
    }

    public bool IsTransientFamily(FamilyId familyId)
    {
        return familyId.DataObjectId.ModelId.Equals(ConfigurationModelId);
    }
}
