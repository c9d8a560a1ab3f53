/*
 * Declares the per-project calls needed to pull and push version-control data. Each read returns a
 * whole list and each write sends a sequence, all keyed by a project name and cancellable. The
 * server address is set on the client through BaseUrl instead of being passed with each call.
 */
using Galmeria.Collaboration.VCS;

namespace Galmeria.CollaborationClient;

/// <summary>
/// The collaboration server's version-control routes for one project: branches, commits and transactions.
/// </summary>
public interface ICollaborationVCSClient
{
    /// <summary>Address of the collaboration server.</summary>
    string BaseUrl { get; set; }

    Task<IReadOnlyList<Branch>> GetBranchesAsync(string project, CancellationToken cancellationToken);

    Task<IReadOnlyList<Commit>> GetCommitsAsync(string project, CancellationToken cancellationToken);

    Task<IReadOnlyList<Transaction>> GetTransactionsAsync(string project, IEnumerable<TransactionId> transactionIds, CancellationToken cancellationToken);

    Task<IReadOnlyList<long>> GetTransactionSizesAsync(string project, IEnumerable<TransactionId> transactionIds, CancellationToken cancellationToken);

    Task PostBranchesAsync(string project, IEnumerable<Branch> branches, CancellationToken cancellationToken);

    Task PostCommitsAsync(string project, IEnumerable<Commit> commits, CancellationToken cancellationToken);

    Task PostTransactionsAsync(string project, IEnumerable<Transaction> transactions, CancellationToken cancellationToken);
}
