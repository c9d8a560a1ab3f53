/*
 * Keeps the project's commits as a list that the base class stores through the given serializer,
 * in the order they were added. AddCommits appends, and RemoveCommits rewrites the list without
 * the given ids.
 */
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits;

[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class CommitsProjectDataProvider : SerializedListProjectDataProvider<Commit>, ICommitsProjectDataProvider
{
    public CommitsProjectDataProvider(IProjectConfiguration projectConfiguration, IConcurrentSeekableBinaryDataStreamFactory dataStreamFactory,
        ICommitsSerializer commitsSerializer)
        : base(projectConfiguration, dataStreamFactory, commitsSerializer, "commits")
    {
    }

    public IReadOnlyList<Commit> Commits => Items;

    public void AddCommits(IReadOnlyCollection<Commit> commits) => AddItems(commits);

    public void RemoveCommits(IReadOnlyCollection<CommitId> commitIds)
    {
        Guard.ThrowIf.Argument.IsNull(commitIds);
        // The predicate keeps every commit whose id is not listed. Ids with no stored commit
        // change nothing, and an empty collection keeps every commit.
        RewriteItems(commit => !commitIds.Contains(commit.Id));
    }
}
