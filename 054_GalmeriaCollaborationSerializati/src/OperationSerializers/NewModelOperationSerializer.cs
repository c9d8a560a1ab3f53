/*
 * Converts a NewModelOperation to and from a data stream, and the model id is its whole payload.
 * SerializeOperation writes operation.ModelId after rejecting a null stream or operation, and
 * DeserializeOperation reads that one id back into a new operation.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="NewModelOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class NewModelOperationSerializer : AtomicOperationSerializer<NewModelOperation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewModelOperationSerializer" /> class.
        /// </summary>
        public NewModelOperationSerializer() : base(9)
        {
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            return new NewModelOperation(dataStream.DeserializeModelId());
        }

        /// <inheritdoc />
        protected override void SerializeOperation(NewModelOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            // The model id is the only value written, which matches the single read in
            // DeserializeOperation.
            dataStream.SerializeModelId(operation.ModelId);
        }
    }
}
