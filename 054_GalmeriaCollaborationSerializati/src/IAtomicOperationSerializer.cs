/*
 * Contract for a serializer of one operation kind, with a byte identifier, the Operation class it
 * handles, and matching read and write methods.
 */
using System;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;

namespace Galmeria.Collaboration.Serialization
{
    internal interface IAtomicOperationSerializer
    {
        #region Properties

        byte OperationId { get; }

        Type OperationType { get; }

        #endregion

        #region Methods

        Operation DeserializeOperation(IDataStream dataStream);

        void SerializeOperation(Operation operation, IDataStream dataStream);

        #endregion
    }
}
