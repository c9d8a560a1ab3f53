using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

/// <summary>
/// The file of commits, in the order they were added.
/// </summary>
internal interface ICommitsProjectDataProvider : IProjectDataProvider
{
    IReadOnlyList<Commit> Commits { get; }

    void AddCommits(IReadOnlyCollection<Commit> commits);

    void RemoveCommits(IReadOnlyCollection<CommitId> commitIds);
}
