/*
 * Converts a RemoveReferenceIdFromDictionaryOperation, whose key may be of any type, to and from a
 * data stream. The writer stores the key type's definition id first, then the owner id, the field
 * id and the key. The reader resolves that id through the schema, and the definition's ValueType
 * both decodes the key and picks a cached generic creator that builds the typed operation.
 */
using System;
using System.Collections.Concurrent;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Guard;

namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Represents the <see cref="RemoveReferenceIdFromDictionaryOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class RemoveReferenceIdFromDictionaryOperationSerializer : AtomicOperationSerializer<RemoveReferenceIdFromDictionaryOperation>
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// Maps each key type to the creator closed over it, and GetCreator fills it lazily.
        /// Because it is a ConcurrentDictionary, several threads may read and fill it at the same
        /// time.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IRemoveReferenceIdFromDictionaryOperationCreator> _creators = new ConcurrentDictionary<Type, IRemoveReferenceIdFromDictionaryOperationCreator>();
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveReferenceIdFromDictionaryOperationSerializer" /> class.
        /// </summary>
        /// <param name="typeDefinitionSchema">Type definition schema</param>
        public RemoveReferenceIdFromDictionaryOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
            : base(14)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The type id is read before anything else because the key cannot be decoded until its
            // type is known. SerializeOperation writes the id first for the same reason.
            var keyTypeDefinitionId = dataStream.DeserializeTypeDefinitionId();
            var keyType = _typeDefinitionSchema.GetTypeDefinition(keyTypeDefinitionId);
            var objectId = dataStream.DeserializeRepositoryObjectId();
            var fieldId = dataStream.DeserializeDataReferenceDictionaryFieldId();
            var key = dataStream.DeserializeCustomType(keyType.ValueType);
            // Example: if the definition's ValueType is string, GetCreator returns a
            // RemoveReferenceIdFromDictionaryOperationCreator<string>. That creator casts the key
            // and returns a RemoveReferenceIdFromDictionaryOperation<string>.
            return GetCreator(keyType.ValueType).CreateOperation(objectId, fieldId, key);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(RemoveReferenceIdFromDictionaryOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            var keyType = _typeDefinitionSchema.GetTypeDefinition(operation.KeyType);
            dataStream.SerializeTypeDefinitionId(keyType.TypeDefinitionId);
            dataStream.SerializeRepositoryObjectId(operation.DictionaryOwnerId);
            dataStream.SerializeDataFieldId(operation.FieldId);
            // The key is written using operation.KeyType, while the reader decodes it using the
            // ValueType of the definition it finds by id. A round trip therefore relies on that
            // ValueType being the same type.
            dataStream.SerializeCustomType(operation.KeyType, operation.Key);
        }

        private IRemoveReferenceIdFromDictionaryOperationCreator GetCreator(Type operationValueType)
        {
            return _creators.GetOrAdd(operationValueType, operationType =>
            {
                var creator = (IRemoveReferenceIdFromDictionaryOperationCreator)Activator.CreateInstance(typeof(RemoveReferenceIdFromDictionaryOperationCreator<>).MakeGenericType(operationType));
                ThrowIf.Variable.IsNull(creator, nameof(creator));
                return creator;
            });
        }
    }
}
