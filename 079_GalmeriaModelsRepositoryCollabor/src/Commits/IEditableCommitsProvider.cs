using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Utils.Commits;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

/// <summary>
/// Commits that can be added and removed.
/// </summary>
internal interface IEditableCommitsProvider : ICommitsProvider
{
    void AddCommit(Commit commit);

    void AddAbsentCommits(IEnumerable<Commit> commits);

    void RemoveCommits(IReadOnlyCollection<CommitId> commitIds);
}
