/*
 * Answers commit queries over the stored list and forwards additions and removals to it. Lookups
 * scan linearly, and GetAllDescendants depends on the stored order.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

/// <summary>
/// Commits in the order they were stored, which puts every commit after its parents.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class CommitsProvider : IEditableCommitsProvider
{
    private readonly ICommitsProjectDataProvider _commitsProjectDataProvider;

    public CommitsProvider(ICommitsProjectDataProvider commitsProjectDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(commitsProjectDataProvider);
        _commitsProjectDataProvider = commitsProjectDataProvider;
    }

    public Commit GetCommit(CommitId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        // A missing id throws KeyNotFoundException rather than returning null.
        return _commitsProjectDataProvider.Commits.FirstOrDefault(c => c.Id == id)
               ?? throw new KeyNotFoundException($"Commit {id} is not found");
    }

    public bool HasCommit(CommitId id) => _commitsProjectDataProvider.Commits.Any(c => c.Id == id);

    public ConstantList<Commit> GetCommitsInNaturalOrder() => _commitsProjectDataProvider.Commits.ToConstantList();

    public HashSet<CommitId> GetAllDescendants(CommitId commitId)
    {
        Guard.ThrowIf.Argument.IsNull(commitId);
        // The start commit itself is never added; a commit joins the set when either of its
        // parents is the start or is already in the set. With A, B (parent A), C (parent B) and M
        // (parents X and C), asking for A gives {B, C, M}.
        var descendants = new HashSet<CommitId>();
        // Parents come first, so one pass sees each parent before its children.
        foreach (var commit in _commitsProjectDataProvider.Commits)
        {
            // SecondParentId is null for a commit with one parent, so that side is tested only
            // when it is set.
            if (commit.ParentId == commitId || descendants.Contains(commit.ParentId) ||
                (commit.SecondParentId is not null && (commit.SecondParentId == commitId || descendants.Contains(commit.SecondParentId))))
                descendants.Add(commit.Id);
        }

        return descendants;
    }

    public void AddCommit(Commit commit)
    {
        Guard.ThrowIf.Argument.IsNull(commit);
        _commitsProjectDataProvider.AddCommits(new[] { commit });
    }

    public void AddAbsentCommits(IEnumerable<Commit> commits)
    {
        Guard.ThrowIf.Argument.IsNull(commits);
        // ToList runs every HasCommit check against the stored list before the write. Commits
        // already stored are dropped, and nothing is written when none remain.
        var absent = commits.Where(c => !HasCommit(c.Id)).ToList();
        if (absent.Count > 0)
            _commitsProjectDataProvider.AddCommits(absent);
    }

    public void RemoveCommits(IReadOnlyCollection<CommitId> commitIds)
    {
        Guard.ThrowIf.Argument.IsNull(commitIds);
        _commitsProjectDataProvider.RemoveCommits(commitIds);
    }
}
