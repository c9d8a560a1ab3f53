using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;

/// <summary>
/// The file of branches; every change rewrites the whole list.
/// </summary>
internal interface IBranchesProjectDataProvider : IProjectDataProvider
{
    IReadOnlyList<Branch> Branches { get; }

    void SaveBranches(IReadOnlyList<Branch> branches);
}
