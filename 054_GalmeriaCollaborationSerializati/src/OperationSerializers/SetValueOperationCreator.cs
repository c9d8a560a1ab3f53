/*
 * Builds a generic SetValueOperation<T> from a value that arrives as object. T is fixed by the
 * creator's type argument, so a caller that knows the value's Type only at run time can still
 * build the operation through the non-generic interface.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;

using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    internal interface ISetValueOperationCreator
    {
        #region Methods

        SetValueOperation CreateOperation(RepositoryObjectId objectId,
                                          DataValueFieldId fieldId,
                                          object newValue);

        #endregion
    }

    internal sealed class SetValueOperationCreator<T>
        : ISetValueOperationCreator
    {
        #region Implementation of ISetValueOperationCreator

        public SetValueOperation CreateOperation(RepositoryObjectId objectId, DataValueFieldId fieldId, object newValue)
        {
            ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            // A null newValue is rejected, so this path cannot set a field to null.
            ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            // The cast throws InvalidCastException when newValue is not a T; for example, a boxed
            // long passed to SetValueOperationCreator<int> fails here.
            return new SetValueOperation<T>(objectId, fieldId, (T)newValue);
        }

        #endregion
    }
}
