/*
 * Keeps one server project's history in three files of branches, commits and transactions, opened
 * through the stream factory in the given folder. New records are only ever appended. The
 * constructor reads every branch and commit into memory but records only the offset and byte
 * length of each transaction; a transaction is read again from its offset when asked for. Every
 * public method takes the same lock, so the shared stream positions and in-memory collections
 * change for one caller at a time. Commits are checked against stored branches, transactions and
 * commits, so branches and transactions must be added before the commits that refer to them.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.DataStream;
using Galmeria.Scaffolding;

namespace Galmeria.Collaboration.ServerDataProvider;

/// <summary>
/// One project's files: "branches" and "commits" are read whole on opening and appended to; "transactions" is only
/// indexed (where each transaction starts and how many bytes it takes) and each transaction is read when asked for.
/// </summary>
internal sealed class ProjectVCSProvider : BaseDisposable, IProjectVCSProvider
{
    /// <summary>
    /// The streams stay open for the provider's lifetime and are disposed in FreeManagedResources.
    /// Their positions are shared state, so each access runs under _sync.
    /// </summary>
    private readonly ISeekableDataStream _branchesStream;
    private readonly ISeekableDataStream _commitsStream;
    private readonly ISeekableDataStream _transactionsStream;
    private readonly IBranchesSerializer _branchesSerializer;
    private readonly ICommitsSerializer _commitsSerializer;
    private readonly ITransactionsSerializer _transactionsSerializer;

    private readonly List<Branch> _branches = new();
    private readonly List<Commit> _commits = new();
    /// <summary>
    /// Mirrors the ids in _commits for fast lookups; both are filled together, on load and in
    /// TryAddCommits.
    /// </summary>
    private readonly HashSet<CommitId> _commitIds = new();
    /// <summary>
    /// Maps each transaction id to where its record starts in the transactions file and how many
    /// bytes it spans, so only this index is held in memory for transactions.
    /// </summary>
    private readonly Dictionary<TransactionId, (long Position, long Size)> _transactions = new();
    private readonly object _sync = new();

    public ProjectVCSProvider(string folder, IConcurrentSeekableBinaryDataStreamFactory dataStreamFactory, IBranchesSerializer branchesSerializer,
        ICommitsSerializer commitsSerializer, ITransactionsSerializer transactionsSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(folder);
        Guard.ThrowIf.Argument.IsNull(dataStreamFactory);
        Guard.ThrowIf.Argument.IsNull(branchesSerializer);
        Guard.ThrowIf.Argument.IsNull(commitsSerializer);
        Guard.ThrowIf.Argument.IsNull(transactionsSerializer);

        _branchesSerializer = branchesSerializer;
        _commitsSerializer = commitsSerializer;
        _transactionsSerializer = transactionsSerializer;

        _branchesStream = dataStreamFactory.CreateSeekableDataStream(Path.Combine(folder, "branches"), false);
        _commitsStream = dataStreamFactory.CreateSeekableDataStream(Path.Combine(folder, "commits"), false);
        _transactionsStream = dataStreamFactory.CreateSeekableDataStream(Path.Combine(folder, "transactions"), false);

        _branchesStream.SeekToBegin();
        // Records are read back to back until Length. Each Deserialize call must leave the
        // position at the next record, or the loop would misread or never reach the end.
        while (_branchesStream.Position != _branchesStream.Length)
            _branches.Add(_branchesSerializer.Deserialize(_branchesStream));

        _commitsStream.SeekToBegin();
        while (_commitsStream.Position != _commitsStream.Length)
        {
            var commit = _commitsSerializer.Deserialize(_commitsStream);
            _commits.Add(commit);
            _commitIds.Add(commit.Id);
        }

        _transactionsStream.SeekToBegin();
        while (_transactionsStream.Position != _transactionsStream.Length)
        {
            var position = _transactionsStream.Position;
            var transaction = _transactionsSerializer.Deserialize(_transactionsStream);
            // The size is how far the reader advanced: a record starting at 120 that leaves the
            // position at 180 takes 60 bytes. If an id occurs twice in the file, the indexer keeps
            // the later copy.
            _transactions[transaction.Id] = (position, _transactionsStream.Position - position);
        }
    }

    public IReadOnlyList<Branch> GetBranches()
    {
        lock (_sync)
        {
            ThrowIfDisposed();
            // Returns a copy, so callers can enumerate it while other calls add branches.
            return _branches.ToList();
        }
    }

    public void AddBranches(IEnumerable<Branch> branches)
    {
        Guard.ThrowIf.Argument.IsNull(branches);

        lock (_sync)
        {
            ThrowIfDisposed();

            // Writes always go to the end of the file, whatever position an earlier call left.
            _branchesStream.Seek(0, SeekOrigin.End);
            foreach (var branch in branches)
            {
                // A branch whose id is already stored is skipped, including one added earlier in
                // the same call. The check scans the whole list for each branch.
                if (_branches.Any(known => known.Id.Equals(branch.Id)))
                    continue;

                _branchesSerializer.Serialize(_branchesStream, branch);
                _branches.Add(branch);
            }
            _branchesStream.Flush();
        }
    }

    public IReadOnlyList<Commit> GetCommits()
    {
        lock (_sync)
        {
            ThrowIfDisposed();
            return _commits.ToList();
        }
    }

    public bool TryAddCommits(IReadOnlyList<Commit> commits, [NotNullWhen(false)] out string? error)
    {
        Guard.ThrowIf.Argument.IsNull(commits);

        lock (_sync)
        {
            ThrowIfDisposed();

            // Commits the project already stores are dropped without an error. knownIds is a
            // working copy, so a commit accepted during checking can be the parent of a later one
            // without touching _commitIds if a later check fails.
            var newCommits = commits.Where(commit => !_commitIds.Contains(commit.Id)).ToList();
            var knownIds = new HashSet<CommitId>(_commitIds);

            // Every check runs before anything is written. With [A, B] where B's parent is A, A
            // passes and joins knownIds, so B passes. Given [B, A], B fails and neither commit is
            // stored.
            foreach (var commit in newCommits)
            {
                error = CheckCommit(commit, knownIds);
                if (error is not null)
                    return false;

                knownIds.Add(commit.Id);
            }

            // Reached only when every new commit passed. The file, list and id set are then
            // updated together and flushed once.
            _commitsStream.Seek(0, SeekOrigin.End);
            foreach (var commit in newCommits)
            {
                _commitsSerializer.Serialize(_commitsStream, commit);
                _commits.Add(commit);
                _commitIds.Add(commit.Id);
            }
            _commitsStream.Flush();

            error = null;
            return true;
        }
    }

    public bool TryGetTransaction(TransactionId id, [NotNullWhen(true)] out Transaction? transaction, [NotNullWhen(false)] out string? error)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        lock (_sync)
        {
            ThrowIfDisposed();

            transaction = null;
            // An unknown id gives an error message rather than an exception.
            if (!_transactions.TryGetValue(id, out var place))
            {
                error = UnknownTransaction(id);
                return false;
            }

            // This moves the shared stream position, which is why AddTransactions seeks to the end
            // before it writes.
            _transactionsStream.Seek(place.Position, SeekOrigin.Begin);
            transaction = _transactionsSerializer.Deserialize(_transactionsStream);
            error = null;
            return true;
        }
    }

    public bool TryGetTransactionSerializedSize(TransactionId id, [NotNullWhen(true)] out long? size, [NotNullWhen(false)] out string? error)
    {
        Guard.ThrowIf.Argument.IsNull(id);

        lock (_sync)
        {
            ThrowIfDisposed();

            size = null;
            if (!_transactions.TryGetValue(id, out var place))
            {
                error = UnknownTransaction(id);
                return false;
            }

            // Answered from the index alone, without reading the file.
            size = place.Size;
            error = null;
            return true;
        }
    }

    public void AddTransactions(IReadOnlyList<Transaction> transactions)
    {
        Guard.ThrowIf.Argument.IsNull(transactions);

        lock (_sync)
        {
            ThrowIfDisposed();

            _transactionsStream.Seek(0, SeekOrigin.End);
            foreach (var transaction in transactions)
            {
                // Ids already indexed are skipped, including ones written earlier in this call.
                if (_transactions.ContainsKey(transaction.Id))
                    continue;

                var position = _transactionsStream.Position;
                _transactionsSerializer.Serialize(_transactionsStream, transaction);
                // Offset and length come from the positions before and after the write, the same
                // values the constructor records when the file is reopened.
                _transactions.Add(transaction.Id, (position, _transactionsStream.Position - position));
            }
            _transactionsStream.Flush();
        }
    }

    protected override void FreeManagedResources()
    {
        // Taking the lock waits for any call in progress before the streams are closed.
        lock (_sync)
        {
            _branchesStream.Dispose();
            _commitsStream.Dispose();
            _transactionsStream.Dispose();
        }
    }

    private string? CheckCommit(Commit commit, HashSet<CommitId> knownIds)
    {
        // CommitId.EmptyId as the first parent marks a commit with no parent and is accepted. A
        // null SecondParentId means the commit has no second parent.
        if (!commit.ParentId.Equals(CommitId.EmptyId) && !knownIds.Contains(commit.ParentId))
            return $"The parent commit {commit.ParentId} of the commit {commit.Id} is unknown.";

        if (commit.SecondParentId is { } secondParentId && !knownIds.Contains(secondParentId))
            return $"The second parent commit {secondParentId} of the commit {commit.Id} is unknown.";

        // Branches and transactions are looked up only among those already stored, not among items
        // in the same request.
        if (!_branches.Any(branch => branch.Id.Equals(commit.BranchId)))
            return $"The branch {commit.BranchId} of the commit {commit.Id} is unknown.";

        // A null result means every listed transaction is indexed; a commit with no transactions
        // also passes.
        var unknownTransaction = commit.TransactionsIds.FirstOrDefault(id => !_transactions.ContainsKey(id));
        if (unknownTransaction is not null)
            return $"The transaction {unknownTransaction} of the commit {commit.Id} is unknown.";

        return null;
    }

    private static string UnknownTransaction(TransactionId id) => $"The transaction {id} is unknown.";
}
