/*
 * Exchanges branches, commits and transactions with the server in a binary format, addressed by
 * project name. Outgoing items are serialized one after another into a memory stream that becomes
 * the request body. Incoming replies whose expected type is a key in _readers are buffered in
 * memory and read item by item until the data ends. Replies of any other type fall back to the
 * base reader. Every request goes through WrapApiExceptionsAsync, and null arguments are rejected
 * before any request starts.
 */
using System.Net.Http.Headers;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.Server.Shared;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Guard;

namespace Galmeria.CollaborationClient.Implementation;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class CollaborationVCSClient : CollaborationHttpClient, ICollaborationVCSClient
{
    private readonly IConcurrentBinaryDataStreamFactory _dataStreamFactory;
    /// <summary>
    /// Keys must equal the requested response type exactly. For example,
    /// IReadOnlyList&lt;Branch&gt; matches, but List&lt;Branch&gt; would not and would go to the
    /// base reader.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, Func<IDataStream, object>> _readers;
    private readonly IBranchesSerializer _branchesSerializer;
    private readonly ICommitsSerializer _commitsSerializer;
    private readonly ITransactionsSerializer _transactionsSerializer;

    public CollaborationVCSClient(
        IConcurrentBinaryDataStreamFactory dataStreamFactory,
        IBranchesSerializer branchesSerializer,
        ICommitsSerializer commitsSerializer,
        ITransactionsSerializer transactionsSerializer,
        IConcurrentHttpClientProvider httpClientProvider)
        : base(string.Empty, httpClientProvider.Provide())
    {
        Guard.ThrowIf.Argument.IsNull(transactionsSerializer, nameof(transactionsSerializer));
        Guard.ThrowIf.Argument.IsNull(commitsSerializer, nameof(commitsSerializer));
        Guard.ThrowIf.Argument.IsNull(branchesSerializer, nameof(branchesSerializer));
        Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));

        _dataStreamFactory = dataStreamFactory;
        _branchesSerializer = branchesSerializer;
        _commitsSerializer = commitsSerializer;
        _transactionsSerializer = transactionsSerializer;

        // The binary replies of the server: the lists it writes back to back, and its error text.
        _readers = new Dictionary<Type, Func<IDataStream, object>>
        {
            { typeof(IReadOnlyList<Branch>), stream => DeserializeList(branchesSerializer.Deserialize, stream) },
            { typeof(IReadOnlyList<Commit>), stream => DeserializeList(commitsSerializer.Deserialize, stream) },
            { typeof(IReadOnlyList<Transaction>), stream => DeserializeList(transactionsSerializer.Deserialize, stream) },
            { typeof(ApiErrorDescription), stream => new ApiErrorDescription(stream.DeserializeString()) }
        };
    }

    protected override async Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(
        HttpResponseMessage response,
        IReadOnlyDictionary<string, IEnumerable<string>> headers,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(headers, nameof(headers));
        Guard.ThrowIf.Argument.IsNull(response, nameof(response));

        var type = typeof(T);

        // Types without a reader go to the base reader, for example IReadOnlyList<long> from
        // GetTransactionSizesAsync.
        if (!_readers.TryGetValue(type, out var reader))
        {
            var baseTask = base.ReadObjectResponseAsync<T>(response, headers, cancellationToken);

            Guard.ThrowIf.Variable.IsNull(baseTask, nameof(baseTask));

            return await baseTask.ConfigureAwait(false);
        }

        var responseContent = response.Content;

        Guard.ThrowIf.Variable.IsNull(responseContent, nameof(responseContent));

        // The body is copied into a MemoryStream so the data stream can be seeked and has a known
        // Length, which DeserializeList needs to find the end.
        var responseStream = await responseContent.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        var responseMemoryStream = new MemoryStream();

        await responseStream.CopyToAsync(responseMemoryStream, cancellationToken).ConfigureAwait(false);
        // Rewind after the copy. Otherwise Position already equals Length and every list would
        // read as empty.
        responseMemoryStream.Seek(0, SeekOrigin.Begin);

        // The data stream is disposed when the method returns, after the reader has fully built
        // the result.
        using var stream = _dataStreamFactory.CreateDataStream(responseMemoryStream);

        var result = (T)reader(stream);

        return new ObjectResponseResult<T>(result, string.Empty);
    }

    /// <summary>
    /// Calls the item deserializer until Position reaches Length, because items carry no count or
    /// separator. An empty body gives an empty list. Each call must consume bytes, or the loop
    /// never ends.
    /// </summary>
    private IReadOnlyList<T> DeserializeList<T>(Func<IDataStream, T> atomicDeserializer, IDataStream stream)
    {
        var list = new List<T>();

        while (stream.Position != stream.Length)
        {
            list.Add(atomicDeserializer(stream));
        }

        return list;
    }

    public Task<IReadOnlyList<Branch>> GetBranchesAsync(string project, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Not async, so the argument guards throw at once rather than through the returned task.
        return WrapApiExceptionsAsync(() => Branches_GetAsync(project, cancellationToken));
    }

    public Task<IReadOnlyList<Commit>> GetCommitsAsync(string project, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        return WrapApiExceptionsAsync(() => Commits_GetAsync(project, cancellationToken));
    }

    public Task<IReadOnlyList<Transaction>> GetTransactionsAsync(string project, IEnumerable<TransactionId> transactionIds, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Select is lazy: ToGuid runs only when the request enumerates the ids, not here.
        var transactionIdsAsGuid = transactionIds.Select(id => id.ToGuid());

        return WrapApiExceptionsAsync(() => Transactions_GetAsync(project, transactionIdsAsGuid, cancellationToken));
    }

    public Task<IReadOnlyList<long>> GetTransactionSizesAsync(string project, IEnumerable<TransactionId> transactionIds, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        var transactionIdsAsGuid = transactionIds.Select(id => id.ToGuid());

        return WrapApiExceptionsAsync(() => Transactions_GetSizesAsync(project, transactionIdsAsGuid, cancellationToken));
    }

    public async Task PostBranchesAsync(string project, IEnumerable<Branch> branches, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Items are written back to back with no count, which matches how DeserializeList reads
        // them.
        var memoryStream = new MemoryStream();

        using (var dataStream = _dataStreamFactory.CreateDataStream(memoryStream))
        {
            foreach (var branch in branches)
            {
                _branchesSerializer.Serialize(dataStream, branch);
            }

            // Flush so that any buffered bytes reach memoryStream before it is rewound and sent.
            dataStream.Flush();

            // Rewind so the request body is read from the first byte.
            memoryStream.Seek(0, SeekOrigin.Begin);

            // The await stays inside the using block, so the data stream is not disposed until the
            // request has finished.
            await WrapApiExceptionsAsync(() => Branches_PostAsync(project, memoryStream, cancellationToken)).ConfigureAwait(false);
        }
    }

    public async Task PostCommitsAsync(string project, IEnumerable<Commit> commits, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(commits, nameof(commits));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        var memoryStream = new MemoryStream();

        using (var dataStream = _dataStreamFactory.CreateDataStream(memoryStream))
        {
            foreach (var commit in commits)
            {
                _commitsSerializer.Serialize(dataStream, commit);
            }

            dataStream.Flush();

            memoryStream.Seek(0, SeekOrigin.Begin);

            // Same flush, rewind and send sequence as PostBranchesAsync, using the commit
            // serializer.
            await WrapApiExceptionsAsync(() => Commits_PostAsync(project, memoryStream, cancellationToken)).ConfigureAwait(false);
        }
    }

    public async Task PostTransactionsAsync(string project, IEnumerable<Transaction> transactions, CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(transactions, nameof(transactions));
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        var memoryStream = new MemoryStream();

        using (var dataStream = _dataStreamFactory.CreateDataStream(memoryStream))
        {
            foreach (var transaction in transactions)
            {
                _transactionsSerializer.Serialize(dataStream, transaction);
            }

            dataStream.Flush();

            memoryStream.Seek(0, SeekOrigin.Begin);

            // Same sequence again, using the transaction serializer.
            await WrapApiExceptionsAsync(() => Transactions_PostAsync(project, memoryStream, cancellationToken)).ConfigureAwait(false);
        }
   }
}
