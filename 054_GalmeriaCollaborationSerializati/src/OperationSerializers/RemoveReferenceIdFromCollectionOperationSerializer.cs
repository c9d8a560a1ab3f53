/*
 * Converts a RemoveReferenceIdFromCollectionOperation to and from a data stream as the collection
 * owner's object id, then the collection field id, then the referenced object id. Here the field
 * id sits between the two object ids. InsertReferenceIdToCollectionOperationSerializer writes both
 * object ids first, so the two layouts differ and cannot be read with each other's code.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="RemoveReferenceIdFromCollectionOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class RemoveReferenceIdFromCollectionOperationSerializer : AtomicOperationSerializer<RemoveReferenceIdFromCollectionOperation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveReferenceIdFromCollectionOperationSerializer" /> class.
        /// </summary>
        public RemoveReferenceIdFromCollectionOperationSerializer() : base(6)
        {
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            var collectionOwnerId = dataStream.DeserializeRepositoryObjectId();
            // The field id is read second, matching the write order in SerializeOperation, and the
            // referenced id comes after it.
            var collectionFieldId = dataStream.DeserializeDataReferenceCollectionFieldId();
            var referencedId = dataStream.DeserializeRepositoryObjectId();
            return new RemoveReferenceIdFromCollectionOperation(collectionOwnerId, collectionFieldId, referencedId);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(RemoveReferenceIdFromCollectionOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            dataStream.SerializeRepositoryObjectId(operation.CollectionOwnerId);
            dataStream.SerializeDataFieldId(operation.CollectionFieldId);
            // The referenced id is written last, so DeserializeOperation reads it after the field
            // id.
            dataStream.SerializeRepositoryObjectId(operation.ReferencedId);
        }
    }
}
