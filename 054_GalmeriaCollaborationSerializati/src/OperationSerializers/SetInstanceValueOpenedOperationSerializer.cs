/*
 * Converts a SetInstanceValueOpenedOperation to and from a data stream as the instance field id
 * followed by one boolean flag. DeserializeOperation reads both values in the order
 * SerializeOperation writes them and passes them to the operation's constructor.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="SetInstanceValueOpenedOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class SetInstanceValueOpenedOperationSerializer : AtomicOperationSerializer<SetInstanceValueOpenedOperation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetInstanceValueOpenedOperationSerializer" /> class.
        /// </summary>
        public SetInstanceValueOpenedOperationSerializer() : base(12)
        {
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            var fieldId = dataStream.DeserializeInstanceFieldId();
            // The flag follows the field id on the wire, matching the order of the two writes in
            // SerializeOperation.
            var isOpen = dataStream.DeserializeBool();
            return new SetInstanceValueOpenedOperation(fieldId, isOpen);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(SetInstanceValueOpenedOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            dataStream.SerializeInstanceFieldId(operation.FieldId);
            dataStream.SerializeBool(operation.IsOpen);
        }
    }
}
