/*
 * Builds a SetReferenceIdToDictionaryOperation<T> from an untyped key whose type is chosen at run
 * time. It first null-checks the owner id, the field id, the key and the referenced id.
 */
using Galmeria.Collaboration.Core.Operations;
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents a <see cref="SetReferenceIdToDictionaryOperation" /> creator.
    /// </summary>
    /// <typeparam name="T">Dictionary key type.</typeparam>
    internal sealed class SetReferenceIdToDictionaryOperationCreator<T> : ISetReferenceIdToDictionaryOperationCreator
    {
        /// <inheritdoc />
        public SetReferenceIdToDictionaryOperation CreateOperation(RepositoryObjectId objectId, DataReferenceDictionaryFieldId fieldId, object key, RepositoryObjectId referencedId)
        {
            ThrowIf.Argument.IsNull(referencedId, nameof(referencedId));
            ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            ThrowIf.Argument.IsNull(objectId, nameof(objectId));
            ThrowIf.Argument.IsNull(key, nameof(key));
            ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // The cast throws InvalidCastException when the key's runtime type is not T. For a
            // value type T, the boxed key must be exactly that type.
            return new SetReferenceIdToDictionaryOperation<T>(objectId, fieldId, (T)key, referencedId);
        }
    }
}
