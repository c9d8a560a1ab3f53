/*
 * An exception carrying a read-only list of branch names; a null list is rejected at construction.
 */
using System.Collections.Generic;

namespace Galmeria.Collaboration.VCS;

public sealed class BranchNameException : Exception
{
    public BranchNameException(IReadOnlyList<string> branchesNames)
    {
        Guard.ThrowIf.Argument.IsNull(branchesNames, nameof(branchesNames));
        BranchesNames = branchesNames;
    }

    public IReadOnlyList<string> BranchesNames { get; }
}
