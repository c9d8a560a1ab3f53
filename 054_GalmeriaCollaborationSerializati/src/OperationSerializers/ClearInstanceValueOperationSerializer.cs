/*
 * Converts a ClearInstanceValueOperation to and from a data stream, and the instance field id is
 * its whole payload. DeserializeOperation reads that one id and builds the operation from it, and
 * SerializeOperation writes operation.FieldId, so both sides keep a single-field layout.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="ClearInstanceValueOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class ClearInstanceValueOperationSerializer : AtomicOperationSerializer<ClearInstanceValueOperation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClearInstanceValueOperationSerializer" /> class.
        /// </summary>
        public ClearInstanceValueOperationSerializer() : base(1)
        {
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // This single field id is the only value SerializeOperation writes for this operation,
            // so nothing more is read here.
            return new ClearInstanceValueOperation(dataStream.DeserializeInstanceFieldId());
        }

        /// <inheritdoc />
        protected override void SerializeOperation(ClearInstanceValueOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            dataStream.SerializeInstanceFieldId(operation.FieldId);
        }
    }
}
