/*
 * Extension methods that write VCS identifiers and transaction descriptions to an
 * IPrimitiveSerializer and read them back. Each identifier is written as its single underlying
 * Guid and read back wrapped in a new instance. Because nothing else is written, a reader must
 * call the Deserialize methods in the same order as the matching Serialize calls. A description
 * travels as an int.
 */
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Galmeria.Collaboration.VCS.Extensions;

public static class PrimitiveSerializerExtensions
{
    public static void SerializeTransactionId(this IPrimitiveSerializer primitiveSerializer, TransactionId transactionId)
    {
        Guard.ThrowIf.Argument.IsNull(primitiveSerializer, nameof(primitiveSerializer));
        Guard.ThrowIf.Argument.IsNull(transactionId, nameof(transactionId));
        primitiveSerializer.SerializeGuid(transactionId.ToGuid());
    }

    public static TransactionId DeserializeTransactionId(this IPrimitiveSerializer dataStream)
    {
        Guard.ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
        // Builds a new instance around the Guid it reads; it still equals the written one because
        // TransactionId compares Guids, not references.
        return new TransactionId(dataStream.DeserializeGuid());
    }

    public static void SerializeCommitId(this IPrimitiveSerializer primitiveSerializer, CommitId commitId)
    {
        Guard.ThrowIf.Argument.IsNull(primitiveSerializer, nameof(primitiveSerializer));
        Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));
        primitiveSerializer.SerializeGuid(commitId.ToGuid());
    }

    public static CommitId DeserializeCommitId(this IPrimitiveSerializer primitiveSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(primitiveSerializer, nameof(primitiveSerializer));
        return new CommitId(primitiveSerializer.DeserializeGuid());
    }

    public static void SerializeBranchId(this IPrimitiveSerializer primitiveSerializer, BranchId branchId)
    {
        Guard.ThrowIf.Argument.IsNull(primitiveSerializer, nameof(primitiveSerializer));
        Guard.ThrowIf.Argument.IsNull(branchId, nameof(branchId));
        primitiveSerializer.SerializeGuid(branchId.ToGuid());
    }

    public static BranchId DeserializeBranchId(this IPrimitiveSerializer primitiveSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(primitiveSerializer, nameof(primitiveSerializer));
        // The new BranchId recomputes PersistInt from the Guid bytes in its constructor, so that
        // value never goes into the stream.
        return new BranchId(primitiveSerializer.DeserializeGuid());
    }

    public static void SerializeTransactionDescription(this IPrimitiveSerializer primitiveSerializer,
        TransactionDescription description)
    {
        Guard.ThrowIf.Argument.IsNull(primitiveSerializer, nameof(primitiveSerializer));
        // Only the serializer is checked for null here; the cast writes the description's int
        // value.
        primitiveSerializer.SerializeInt((int)description);
    }

    public static TransactionDescription DeserializeTransactionDescription(this IPrimitiveSerializer
        primitiveSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(primitiveSerializer, nameof(primitiveSerializer));
        // The int read back is cast as it is, with no check that it matches a named value.
        return (TransactionDescription)primitiveSerializer.DeserializeInt();
    }
}
