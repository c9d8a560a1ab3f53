/*
 * Factory contract that builds a SetInstanceValueOperation from an instance field id and a new
 * value that is passed as a plain object.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;

using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    internal interface ISetInstanceValueOperationCreator
    {
        #region Methods

        SetInstanceValueOperation CreateOperation(InstanceFieldId fieldId,
                                                  object newValue);

        #endregion
    }
}
