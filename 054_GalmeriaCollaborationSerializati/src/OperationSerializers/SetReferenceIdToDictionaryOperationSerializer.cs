/*
 * Converts a SetReferenceIdToDictionaryOperation, whose key may be of any type, to and from a data
 * stream. The layout is the key's type definition id, then the owner id, the field id, the
 * referenced id and finally the key. The reader resolves the id through the schema and uses the
 * definition's ValueType to decode the key and to choose a cached generic creator that builds the
 * typed operation.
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
    /// Represents the <see cref="SetReferenceIdToDictionaryOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class SetReferenceIdToDictionaryOperationSerializer : AtomicOperationSerializer<SetReferenceIdToDictionaryOperation>
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// Maps each key type to the creator closed over it, and GetCreator fills it on the first
        /// use of each type.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ISetReferenceIdToDictionaryOperationCreator> _creators = new ConcurrentDictionary<Type, ISetReferenceIdToDictionaryOperationCreator>();
        /// <summary>
        /// Initializes a new instance of the <see cref="SetReferenceIdToDictionaryOperationSerializer" /> class.
        /// </summary>
        /// <param name="typeDefinitionSchema">Type definition schema.</param>
        public SetReferenceIdToDictionaryOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
            : base(13)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The key type id leads the record because the key, which is read last, cannot be
            // decoded without it.
            var keyTypeDefinitionId = dataStream.DeserializeTypeDefinitionId();
            var keyType = _typeDefinitionSchema.GetTypeDefinition(keyTypeDefinitionId);
            var objectId = dataStream.DeserializeRepositoryObjectId();
            var fieldId = dataStream.DeserializeDataReferenceDictionaryFieldId();
            var referencedId = dataStream.DeserializeRepositoryObjectId();
            // The key is decoded only after the referenced id, mirroring the write order in which
            // the key comes last.
            var key = dataStream.DeserializeCustomType(keyType.ValueType);
            return GetCreator(keyType.ValueType).CreateOperation(objectId, fieldId, key, referencedId);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(SetReferenceIdToDictionaryOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            var keyType = _typeDefinitionSchema.GetTypeDefinition(operation.KeyType);
            dataStream.SerializeTypeDefinitionId(keyType.TypeDefinitionId);
            dataStream.SerializeRepositoryObjectId(operation.DictionaryOwnerId);
            dataStream.SerializeDataFieldId(operation.FieldId);
            dataStream.SerializeRepositoryObjectId(operation.ReferencedId);
            // The key is encoded using operation.KeyType, whereas the reader uses the ValueType of
            // the definition it finds by id. A round trip therefore depends on both naming the
            // same type.
            dataStream.SerializeCustomType(operation.KeyType, operation.Key);
        }

        private ISetReferenceIdToDictionaryOperationCreator GetCreator(Type operationValueType)
        {
            return _creators.GetOrAdd(operationValueType, operationType =>
            {
                // Example: a key type of Guid yields
                // SetReferenceIdToDictionaryOperationCreator<Guid>, which is stored under
                // typeof(Guid) and reused for later keys of that type.
                var creator = (ISetReferenceIdToDictionaryOperationCreator)Activator.CreateInstance(typeof(SetReferenceIdToDictionaryOperationCreator<>).MakeGenericType(operationType));
                ThrowIf.Variable.IsNull(creator, nameof(creator));
                return creator;
            });
        }
    }
}
