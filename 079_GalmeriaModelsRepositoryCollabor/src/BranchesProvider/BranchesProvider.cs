/*
 * Answers branch queries and edits over the stored branch list. Every edit builds a full new list
 * from Branches and hands it to SaveBranches, so a lookup after an edit sees the new list. Reads
 * scan the list in stored order.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class BranchesProvider : IEditableBranchesProvider
{
    private readonly IBranchesProjectDataProvider _branchesProjectDataProvider;

    public BranchesProvider(IBranchesProjectDataProvider branchesProjectDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(branchesProjectDataProvider);
        _branchesProjectDataProvider = branchesProjectDataProvider;
    }

    public ConstantList<Branch> GetAllBranches() => _branchesProjectDataProvider.Branches.ToConstantList();

    public Branch GetBranch(BranchId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        // Takes the first branch whose id matches; a missing id throws KeyNotFoundException
        // instead of returning null.
        return _branchesProjectDataProvider.Branches.FirstOrDefault(b => b.Id == id)
               ?? throw new KeyNotFoundException($"Branch {id} is not found");
    }

    public void AddAbsentBranches(ReadOnlyList<Branch> branches)
    {
        var known = _branchesProjectDataProvider.Branches.Select(b => b.Id).ToHashSet();
        // HashSet.Add returns false both for ids already stored and for repeats within the input.
        // So stored [A] with input [A, B, B] gives absent [B].
        var absent = branches.AsEnumerable().Where(b => known.Add(b.Id)).ToList();
        if (absent.Count > 0)
            _branchesProjectDataProvider.SaveBranches(_branchesProjectDataProvider.Branches.Concat(absent).ToList());
    }

    public BranchId CreateBranch(string branchName)
    {
        Guard.ThrowIf.Argument.IsNull(branchName);
        // Names are compared ignoring case with invariant rules, so "Main" is refused when "main"
        // already exists.
        if (_branchesProjectDataProvider.Branches.Any(b => string.Equals(b.BranchName, branchName, StringComparison.InvariantCultureIgnoreCase)))
            throw new BranchNameException(new[] { branchName });

        var branch = new Branch(new BranchId(), branchName);
        _branchesProjectDataProvider.SaveBranches(_branchesProjectDataProvider.Branches.Append(branch).ToList());
        return branch.Id;
    }

    public void RemoveBranches(IReadOnlyCollection<BranchId> branchIds)
    {
        Guard.ThrowIf.Argument.IsNull(branchIds);
        // An empty collection skips the write, and ids that match no branch are ignored.
        if (branchIds.Count > 0)
            _branchesProjectDataProvider.SaveBranches(_branchesProjectDataProvider.Branches.Where(b => !branchIds.Contains(b.Id)).ToList());
    }

    public void RenameBranch(BranchId id, string newName)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.IsNull(newName);
        // Throws KeyNotFoundException for an unknown id before anything is saved. The renamed
        // branch keeps its id and its place in the list.
        GetBranch(id);
        _branchesProjectDataProvider.SaveBranches(_branchesProjectDataProvider.Branches
            .Select(b => b.Id == id ? new Branch(id, newName) : b).ToList());
    }
}
