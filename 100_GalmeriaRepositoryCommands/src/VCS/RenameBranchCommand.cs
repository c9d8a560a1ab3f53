/*
 * Carries the id of the branch to rename and its new name.
 */
using Galmeria.Collaboration.VCS;

namespace Galmeria.RepositoryCommands.VCS;

/// <summary>
/// Gives a branch a new name.
/// </summary>
public sealed class RenameBranchCommand
{
    public RenameBranchCommand(BranchId branchId, string newName)
    {
        // Only nulls are refused here; an empty or clashing name passes this constructor.
        Guard.ThrowIf.Argument.IsNull(newName, nameof(newName));
        Guard.ThrowIf.Argument.IsNull(branchId, nameof(branchId));

        BranchId = branchId;
        NewName = newName;
    }

    public BranchId BranchId { get; }

    public string NewName { get; }
}
