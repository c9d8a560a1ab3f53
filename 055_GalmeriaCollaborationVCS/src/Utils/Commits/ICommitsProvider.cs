using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.Collaboration.VCS.Utils.Commits;

/// <summary>
/// The commits of a project.
/// </summary>
public interface ICommitsProvider
{
    Commit GetCommit(CommitId id);

    bool HasCommit(CommitId id);

    /// <summary>
    /// Every commit, each after its parents.
    /// </summary>
    ConstantList<Commit> GetCommitsInNaturalOrder();

    /// <summary>
    /// The commits that have <paramref name="commitId"/> among their ancestors.
    /// </summary>
    HashSet<CommitId> GetAllDescendants(CommitId commitId);
}
