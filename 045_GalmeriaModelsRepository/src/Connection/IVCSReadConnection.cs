/*
 * Gives a disposable, read-only view of version-control state: the current and listed commits,
 * branches, the commit ids known on the server, local uncommitted changes, whether commits to the
 * current branch are allowed, and the server attachment and configuration.
 */
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.Set;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.Connection;

public interface IVCSReadConnection : IDisposable
{
  CommitId GetCurrentCommitId();
  ConstantList<Commit> GetCommits();
  Commit GetCommit(CommitId id);
  ReadOnlySet<CommitId> GetServerCommitIds();
  /// <summary>
  /// Returns pending local work as a list of Transaction values, not as commits.
  /// </summary>
  ConstantList<Transaction> LocalUncommittedChanges();
  ConstantList<Branch> GetBranches();
  Branch GetBranch(BranchId id);
  bool CanCommitToCurrentBranch();
  bool IsAttachedToServer();
  ICollaborationProjectConfiguration GetCurrentServerConfiguration();
}
