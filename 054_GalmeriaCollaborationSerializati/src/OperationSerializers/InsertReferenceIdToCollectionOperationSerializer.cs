/*
 * Converts an AddReferenceIdToCollectionOperation to and from a data stream as three ids in a
 * fixed order: the collection owner's object id, then the referenced object id, then the
 * collection field id. DeserializeOperation reads them in that order but passes them to the
 * constructor as owner, field, referenced, so keep the wire order and the argument order apart
 * when either side changes.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="AddReferenceIdToCollectionOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class InsertReferenceIdToCollectionOperationSerializer : AtomicOperationSerializer<AddReferenceIdToCollectionOperation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertReferenceIdToCollectionOperationSerializer" /> class.
        /// </summary>
        public InsertReferenceIdToCollectionOperationSerializer() : base(11)
        {
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The read order mirrors SerializeOperation exactly. Both object ids use the same
            // DeserializeRepositoryObjectId call, so swapping these two reads would exchange owner
            // and referenced object without any error.
            var collectionOwnerId = dataStream.DeserializeRepositoryObjectId();
            var referencedId = dataStream.DeserializeRepositoryObjectId();
            var collectionFieldId = dataStream.DeserializeDataReferenceCollectionFieldId();
            return new AddReferenceIdToCollectionOperation(collectionOwnerId, collectionFieldId, referencedId);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(AddReferenceIdToCollectionOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            dataStream.SerializeRepositoryObjectId(operation.CollectionOwnerId);
            dataStream.SerializeRepositoryObjectId(operation.ReferencedId);
            dataStream.SerializeDataFieldId(operation.CollectionFieldId);
        }
    }
}
