using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;

/// <summary>
/// Branches are the same when their names are, ignoring case (as branch renaming compares them).
/// </summary>
internal sealed class BranchByNameComparer : IEqualityComparer<Branch>
{
    public bool Equals(Branch? x, Branch? y) =>
        ReferenceEquals(x, y) || (x is not null && y is not null &&
                                  string.Equals(x.BranchName, y.BranchName, StringComparison.InvariantCultureIgnoreCase));

    public int GetHashCode(Branch obj) => StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj.BranchName);
}
