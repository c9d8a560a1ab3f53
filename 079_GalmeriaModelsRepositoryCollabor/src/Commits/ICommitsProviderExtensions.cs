/*
 * Finds where the histories of two commits diverge, and returns for each side the commits that
 * come after their shared tail. GetPathFromCommonAncestor gets a parent chain for each commit. It
 * walks both chains in step from their far ends and collects commits from the first mismatch
 * onward. BuildBranchToParent follows first parents into a Branch. It shares a visited set across
 * calls, and pushes each merge's second parent onto a stack as a MergeInfo. Branch wraps a list
 * that it can hand off once, after which that copy of the struct throws on use.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Collaboration.VCS.Utils.Commits;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Commits
{
    public static partial class ICommitsProviderExtensions
    {
        internal static CommitPaths GetPathFromCommonAncestor(this ICommitsProvider commitsProvider, CommitId left, CommitId right)
        {
            Guard.ThrowIf.Argument.IsNull(commitsProvider, nameof(commitsProvider));
            Guard.ThrowIf.Argument.IsNull(right, nameof(right));
            Guard.ThrowIf.Argument.IsNull(left, nameof(left));

            // The loop below reads both chains from their last entries, pairing entries that sit
            // at equal distance from the end.
            var leftBranch = GetCommitsChainToParent(commitsProvider, left);
            var rightBranch = GetCommitsChainToParent(commitsProvider, right);
            var leftList = new List<Commit>();
            var rightList = new List<Commit>();
            int minBranchLength = Math.Min(leftBranch.Count, rightBranch.Count);

            bool uniquePathStarted = false;
            // Example: left chain [L2, L1, C0] and right chain [R1, C0] give a minimum length of
            // 2. Index 1 pairs C0 with C0, which is skipped. Index 2 pairs L1 with R1, which
            // starts the unique path. The tail loop then adds L2, so left becomes [L1, L2] and
            // right becomes [R1]. Once the unique path has started, later pairs are kept even if
            // they match.
            for (int index = 1; index <= minBranchLength; ++index)
            {
                Commit? leftCommit = leftBranch[leftBranch.Count-index];
                Commit? rightCommit = rightBranch[rightBranch.Count-index];
                if (uniquePathStarted || leftCommit != rightCommit)
                {
                    uniquePathStarted = true;
                    leftList.Add(leftCommit);
                    rightList.Add(rightCommit);
                }
            }
            // Entries beyond the shorter chain's length have no partner, so they go only to their
            // own side; only the longer chain's loop runs.
            for (int index = minBranchLength+1;index <= leftBranch.Count; ++index)
                leftList.Add(leftBranch[leftBranch.Count-index]);
            for (int index = minBranchLength + 1; index <= rightBranch.Count; ++index)
                rightList.Add(rightBranch[rightBranch.Count-index]);

            return new CommitPaths { LeftPath = leftList, RightPath = rightList };
        }

        private static Branch BuildBranchToParent(ICommitsProvider commitsProvider, CommitId commitId, HashSet<CommitId> visitedCommits, Stack<MergeInfo> mergesInfo)
        {
            var branch = new Branch();
            // Stops at the first commit already in the shared set, and that commit is not added. A
            // later call therefore ends where an earlier walk already passed.
            while (!visitedCommits.Contains(commitId))
            {
                visitedCommits.Add(commitId);
                var commit = commitsProvider.GetCommit(commitId);
                branch.Add(commit);
                if (commit.SecondParentId != null)
                {
                    // The count is taken after the merge commit is added, so inserting at that
                    // index places the side branch just after it. The Branch copy stored in
                    // MergeInfo refers to the same list.
                    mergesInfo.Push(new MergeInfo(commit.SecondParentId, branch, branch.Count));
                }
                commitId = commit.ParentId;
            }
            return branch;
        }

        private partial struct Branch : IEquatable<Branch>
        {
            private List<Commit>? _commits;

            /// <summary>
            /// default(Branch) skips this constructor and leaves the list null, so such a value
            /// throws as if it had been moved.
            /// </summary>
            public Branch()
            {
                _commits = new List<Commit>();
            }

            public int Count
            {
                get
                {
                    ThrowIfAlreadyMoved();
                    return _commits.Count;
                }
            }

            public void Add(Commit commit)
            {
                ThrowIfAlreadyMoved();
                Guard.ThrowIf.Argument.IsNull(commit, nameof(commit));
                _commits!.Add(commit);
            }

            public void Merge(Branch branch, int index)
            {
                ThrowIfAlreadyMoved();
                branch.ThrowIfAlreadyMoved();
                _commits!.InsertRange(index, branch._commits!);
            }

            /// <summary>
            /// List equality here is by reference, so two branches are equal only when they wrap
            /// the same list. A moved other branch compares as not equal.
            /// </summary>
            public bool Equals(Branch other)
            {
                ThrowIfAlreadyMoved();
                return this._commits!.Equals(other._commits);
            }

            public override bool Equals(object? obj)
            {
                if (obj is Branch branch)
                {
                    return Equals(branch);
                }
                return false;
            }

            public override int GetHashCode()
            {
                ThrowIfAlreadyMoved();
                return _commits!.GetHashCode();
            }

            public static bool operator ==(in Branch left,in Branch right) => left.Equals(right);

            public static bool operator !=(in Branch left,in Branch right) => !left.Equals(right);

            /// <summary>
            /// Move internal collection from this object to caller
            /// </summary>
            /// <returns>Reference to internal collection</returns>
            /// <remarks>After calling this method all further usage of object will raise exception.</remarks>
            public List<Commit> MoveToList()
            {
                ThrowIfAlreadyMoved();
                List<Commit> _toReturn = _commits;
                // Only this copy of the struct is cleared. Other copies, such as one held in a
                // MergeInfo, still refer to the returned list.
                _commits = null;
                return _toReturn;
            }

            [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(_commits))]
            private void ThrowIfAlreadyMoved()
            {
                if (_commits == null)
                {
                    throw new InvalidOperationException("Collection already moved");
                }
            }
        }

        /// <summary>
        /// BranchHead is the merge commit's second parent. IndexMergeInto is the position just
        /// after the merge commit in BranchMergeInto.
        /// </summary>
        private readonly record struct MergeInfo(CommitId BranchHead,Branch BranchMergeInto, int IndexMergeInto);
    }
}
