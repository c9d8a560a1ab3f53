/*
 * Writes controller results in the application/cwdatastream binary format. The constructor maps
 * string, Branch, Commit, Transaction and ApiErrorDescription each to a serializer call.
 * CanWriteType accepts those types or any sequence of them. WriteResponseBodyAsync picks the
 * matching writer and serializes the value, or each element in turn, into a data stream over an
 * in-memory buffer. It then copies that buffer to the response body.
 */
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.Server.Shared;
using Galmeria.Collaboration.VCS;
using Galmeria.DataStream;
using Microsoft.AspNetCore.Mvc.Formatters;

namespace Galmeria.Collaboration.Server.Formatters;

public sealed class DataStreamOutputFormatter : OutputFormatter
{
    private readonly IConcurrentBinaryDataStreamFactory _dataStreamFactory;

    /// <summary>
    /// Lookups use exact type equality, so a type derived from a mapped type has no entry.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, Action<IDataStream, object>> _writers;

    public DataStreamOutputFormatter(
        IConcurrentBinaryDataStreamFactory dataStreamFactory,
        IBranchesSerializer branchesSerializer,
        ICommitsSerializer commitsSerializer,
        ITransactionsSerializer transactionsSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(transactionsSerializer);
        Guard.ThrowIf.Argument.IsNull(commitsSerializer);
        Guard.ThrowIf.Argument.IsNull(branchesSerializer);
        Guard.ThrowIf.Argument.IsNull(dataStreamFactory);

        _dataStreamFactory = dataStreamFactory;

        // Registering the media type lets content negotiation pick this formatter for actions and
        // requests that name application/cwdatastream.
        SupportedMediaTypes.Add("application/cwdatastream");

        _writers = new Dictionary<Type, Action<IDataStream, object>>
        {
            { typeof(string),         (stream, o) => stream.SerializeString((string)o) },
            { typeof(Branch),         (stream, o) => branchesSerializer.Serialize(stream, (Branch)o) },
            { typeof(Commit),         (stream, o) => commitsSerializer.Serialize(stream, (Commit)o) },
            { typeof(Transaction),    (stream, o) => transactionsSerializer.Serialize(stream, (Transaction)o) },
            { typeof(ApiErrorDescription), (stream, o) => stream.SerializeString(((ApiErrorDescription)o).Message) }
        };
    }

    protected override bool CanWriteType(Type type)
    {
        if (type == null)
            return false;

        if (_writers.ContainsKey(type))
            return true;

        // A type with no writer of its own is still accepted when it is a sequence of a mapped
        // type, such as IReadOnlyList<Branch>.
        var elementType = TryGetEnumerableElementType(type);

        return elementType is not null
            && _writers.ContainsKey(elementType);
    }

    public override async Task WriteResponseBodyAsync(OutputFormatterWriteContext context)
    {
        Guard.ThrowIf.Argument.IsNull(context);

        var responseStream = context.HttpContext.Response.Body;

        Guard.ThrowIf.Variable.IsNull(responseStream, "requestBody");

        // Output is buffered in memory, so nothing reaches the response until every object is
        // serialized. An unsupported type or a failing writer leaves the response body untouched.
        var memoryStream = new MemoryStream();

        using (var stream = _dataStreamFactory.CreateDataStream(memoryStream))
        {
            var objectType = context.ObjectType;

            Guard.ThrowIf.Variable.IsNull(objectType);

            Type? elementType = TryGetEnumerableElementType(objectType);

            if (elementType is not null)
            {
                if (!_writers.TryGetValue(elementType, out var serializeAction))
                    throw new NotSupportedException(elementType.FullName);

                // The sequence is read through IEnumerable<object> by covariance, and its elements
                // are written back to back with the same writer.
                var objects = context.Object as IEnumerable<object>;

                Guard.ThrowIf.Variable.IsNull(objects);

                foreach (var o in objects)
                    serializeAction(stream, o);
            }
            else
            {
                if (!_writers.TryGetValue(objectType, out var serializeAction))
                    throw new NotSupportedException(objectType.FullName);

                var o = context.Object;

                Guard.ThrowIf.Variable.IsNull(o, "object");

                serializeAction(stream, o);
            }

            // Flushing moves whatever the data stream still holds into memoryStream. Rewinding is
            // then needed because writing left the position at the end, and the copy would
            // otherwise send nothing.
            stream.Flush();

            memoryStream.Seek(0, SeekOrigin.Begin);

            await memoryStream.CopyToAsync(responseStream).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Returns T for the first IEnumerable&lt;T&gt; among the type's interfaces or the type itself.
    /// The Union adds the type itself, so a declared IEnumerable&lt;Branch&gt; also matches, and
    /// List&lt;Commit&gt; yields Commit. string is excluded first because it implements
    /// IEnumerable&lt;char&gt; and must be written whole by its own writer.
    /// </summary>
    private Type? TryGetEnumerableElementType(Type type)
    {
        if (type == typeof(string))
            return null;

        var enumerableType = type
            .GetInterfaces()
            .Union(new[] { type })
            .FirstOrDefault(t => t.IsGenericType
                && t.GetGenericTypeDefinition() == typeof(IEnumerable<>));

        if (enumerableType is null)
            return null;

        return enumerableType.GetGenericArguments().First();
    }
}
