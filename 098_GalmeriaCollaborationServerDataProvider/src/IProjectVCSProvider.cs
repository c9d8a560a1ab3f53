using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.VCS;

namespace Galmeria.Collaboration.ServerDataProvider;

/// <summary>
/// The branches, commits and transactions of one project on the server.
/// </summary>
public interface IProjectVCSProvider
{
    IReadOnlyList<Branch> GetBranches();

    /// <summary>Adds the branches whose ids the project does not know yet.</summary>
    void AddBranches(IEnumerable<Branch> branches);

    IReadOnlyList<Commit> GetCommits();

    /// <summary>
    /// Adds the commits, in order, once each one's parents, branch and transactions are known to the project (or come
    /// earlier in the list); otherwise adds none and gives the error.
    /// </summary>
    bool TryAddCommits(IReadOnlyList<Commit> commits, [NotNullWhen(false)] out string? error);

    bool TryGetTransaction(TransactionId id, [NotNullWhen(true)] out Transaction? transaction, [NotNullWhen(false)] out string? error);

    /// <summary>The size in bytes of the transaction as it is stored and sent.</summary>
    bool TryGetTransactionSerializedSize(TransactionId id, [NotNullWhen(true)] out long? size, [NotNullWhen(false)] out string? error);

    /// <summary>Adds the transactions whose ids the project does not know yet.</summary>
    void AddTransactions(IReadOnlyList<Transaction> transactions);
}
