/*
 * Converts a SetReferenceIdOperation to and from a data stream as the owning object id, then the
 * referenced object id, then the reference field id. The referenced id goes through the nullable
 * read and write methods, while the owning id uses the plain ones.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="SetReferenceIdOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class SetReferenceIdOperationSerializer : AtomicOperationSerializer<SetReferenceIdOperation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetReferenceIdOperationSerializer" /> class.
        /// </summary>
        public SetReferenceIdOperationSerializer()
            : base(5)
        {
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            var objectId = dataStream.DeserializeRepositoryObjectId();
            // This read must pair with SerializeNullableRepositoryObjectId in SerializeOperation,
            // because the two object ids are encoded by different methods.
            var referencedId = dataStream.DeserializeNullableRepositoryObjectId();
            var fieldId = dataStream.DeserializeDataReferenceFieldId();
            return new SetReferenceIdOperation(objectId, fieldId, referencedId);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(SetReferenceIdOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            dataStream.SerializeRepositoryObjectId(operation.ObjectId);
            dataStream.SerializeNullableRepositoryObjectId(operation.ReferencedId);
            // The field id comes last on the wire, after both object ids, matching the final read
            // in DeserializeOperation.
            dataStream.SerializeDataFieldId(operation.FieldId);
        }
    }
}
