/*
 * Turns an untyped key into a RemoveReferenceIdFromDictionaryOperation<T> once the key type is
 * known at run time. The dictionary serializer builds this class through reflection for each key
 * type.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents a <see cref="RemoveReferenceIdFromDictionaryOperation" /> creator.
    /// </summary>
    /// <typeparam name="T">Dictionary key type.</typeparam>
    internal sealed class RemoveReferenceIdFromDictionaryOperationCreator<T> : IRemoveReferenceIdFromDictionaryOperationCreator
    {
        /// <inheritdoc />
        public RemoveReferenceIdFromDictionaryOperation CreateOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, object key)
        {
            ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            ThrowIf.Argument.IsNull(key, nameof(key));
            // The cast throws InvalidCastException when the key's runtime type is not T. For a
            // value type T, the boxed key must be exactly T.
            return new RemoveReferenceIdFromDictionaryOperation<T>(objectId, fieldId, (T)key);
        }
    }
}
