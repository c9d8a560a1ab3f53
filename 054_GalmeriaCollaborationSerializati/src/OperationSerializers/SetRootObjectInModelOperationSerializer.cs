/*
 * Reads and writes the operation that sets a model's root object. Its whole payload is the root
 * object's RepositoryObjectId, so the read and write methods must stay mirror images of each
 * other.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    [AtomicOperationSerializer]
    internal sealed class SetRootObjectInModelOperationSerializer
        : AtomicOperationSerializer<SetRootObjectInModelOperation>
    {
        #region Constructor

        /// <summary>
        /// Passes OperationIds.SetRootObjectInModel, which is 4, to the base constructor.
        /// </summary>
        public SetRootObjectInModelOperationSerializer() : base(OperationIds.SetRootObjectInModel)
        {
        }

        #endregion

        #region Overrides of AtomicOperationSerializer<SetRootObjectInModelOperation>

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            // Reads back exactly the one id that SerializeOperation writes; adding a field to the
            // payload means changing both methods in the same order.
            return new SetRootObjectInModelOperation(dataStream.DeserializeRepositoryObjectId());
        }
        protected override void SerializeOperation(SetRootObjectInModelOperation operation,
                                                   IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            dataStream.SerializeRepositoryObjectId(operation.RootObject);
        }

        #endregion
    }
}
