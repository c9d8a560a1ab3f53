/*
 * Converts a NewInstanceOperation to and from a data stream as a repository object id followed by
 * a data type id. DeserializeOperation reads the two values in the order SerializeOperation writes
 * them and builds the operation from them.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="NewInstanceOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class NewInstanceOperationSerializer : AtomicOperationSerializer<NewInstanceOperation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewInstanceOperationSerializer" /> class.
        /// </summary>
        public NewInstanceOperationSerializer() : base(10)
        {
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The object id must be read first because SerializeOperation writes it before the
            // data type id. Reading the data type first would decode the wrong bytes as a type id.
            var repositoryObjectId = dataStream.DeserializeRepositoryObjectId();
            var dataType = dataStream.DeserializeDataTypeId();
            return new NewInstanceOperation(repositoryObjectId, dataType);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(NewInstanceOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            dataStream.SerializeRepositoryObjectId(operation.RepositoryObjectId);
            dataStream.SerializeDataTypeId(operation.DataType);
        }
    }
}
