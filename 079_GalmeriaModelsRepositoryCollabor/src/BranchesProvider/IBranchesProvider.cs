using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;

/// <summary>
/// The branches of the project.
/// </summary>
internal interface IBranchesProvider
{
    ConstantList<Branch> GetAllBranches();

    Branch GetBranch(BranchId id);
}

/// <summary>
/// Branches that can be created, added, renamed and removed.
/// </summary>
internal interface IEditableBranchesProvider : IBranchesProvider
{
    void AddAbsentBranches(ReadOnlyList<Branch> branches);

    BranchId CreateBranch(string branchName);

    void RemoveBranches(IReadOnlyCollection<BranchId> branchIds);

    void RenameBranch(BranchId id, string newName);
}
