using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Utils.Commits;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits
{
    public static partial class ICommitsProviderExtensions
    {
        /// <summary>
        /// The commit and all its ancestors, newest first; the commits of a merged branch are put in
        /// just before the merge commit's place in the chain.
        /// </summary>
        internal static List<Commit> GetCommitsChainToParent(this ICommitsProvider commitsProvider, CommitId commitId)
        {
            Guard.ThrowIf.Argument.IsNull(commitsProvider, nameof(commitsProvider));
            Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

            var visitedCommits = new HashSet<CommitId> { CommitId.EmptyId };
            var mergesInfo = new Stack<MergeInfo>();
            var chain = BuildBranchToParent(commitsProvider, commitId, visitedCommits, mergesInfo);
            while (mergesInfo.Count > 0)
            {
                var mergeInfo = mergesInfo.Pop();
                var mergedBranch = BuildBranchToParent(commitsProvider, mergeInfo.BranchHead, visitedCommits, mergesInfo);
                mergeInfo.BranchMergeInto.Merge(mergedBranch, mergeInfo.IndexMergeInto);
            }

            return chain.MoveToList();
        }
    }
}
