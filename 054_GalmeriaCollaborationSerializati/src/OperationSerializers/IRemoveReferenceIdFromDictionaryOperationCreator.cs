/*
 * Factory contract that builds a RemoveReferenceIdFromDictionaryOperation from an owning object
 * id, a dictionary field id and a key that is passed as a plain object.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;

using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    internal interface IRemoveReferenceIdFromDictionaryOperationCreator

    {
        #region Methods

        RemoveReferenceIdFromDictionaryOperation CreateOperation(RepositoryObjectId objectId,
                                                                 DataReferenceDictionaryFieldId fieldId,
                                                                 object key);

        #endregion
    }
}
