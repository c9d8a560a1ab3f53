/*
 * Keeps the project's branches as a list that the base class stores through the given serializer.
 * Branches reads that list, and SaveBranches replaces it.
 */
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class BranchesProjectDataProvider : SerializedListProjectDataProvider<Branch>, IBranchesProjectDataProvider
{
    public BranchesProjectDataProvider(IProjectConfiguration projectConfiguration, IConcurrentSeekableBinaryDataStreamFactory dataStreamFactory,
        IBranchesSerializer branchesSerializer)
        : base(projectConfiguration, dataStreamFactory, branchesSerializer, "branches")
    {
    }

    public IReadOnlyList<Branch> Branches => Items;

    public void SaveBranches(IReadOnlyList<Branch> branches)
    {
        Guard.ThrowIf.Argument.IsNull(branches);
        // The predicate is false for every stored branch, and AddItems then writes the given ones,
        // so the stored list ends up as exactly the list passed in.
        RewriteItems(_ => false);
        AddItems(branches);
    }
}
