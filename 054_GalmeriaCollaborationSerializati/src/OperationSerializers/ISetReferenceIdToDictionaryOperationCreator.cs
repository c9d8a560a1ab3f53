/*
 * Factory contract that builds a SetReferenceIdToDictionaryOperation for one dictionary entry from
 * the owning object id, the dictionary field id, a key passed as object, and the referenced
 * object's id.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;

using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    internal interface ISetReferenceIdToDictionaryOperationCreator
    {
        #region Methods

        SetReferenceIdToDictionaryOperation CreateOperation(RepositoryObjectId objectId,
                                                            DataReferenceDictionaryFieldId fieldId,
                                                            object key,
                                                            RepositoryObjectId referencedId);

        #endregion
    }
}
