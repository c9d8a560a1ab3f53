/*
 * Reads and writes the operation that sets a value field whose type varies. On the wire it writes
 * the type definition id, the object id, the field id, and then the value encoded by its CLR type.
 * Reading resolves the definition through the shared schema to learn that type before it decodes
 * the value. Since the decoded value is an object, a cached per-type SetValueOperationCreator<T>
 * builds the typed operation.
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
    [AtomicOperationSerializer]
    internal sealed class SetValueOperationSerializer
        : AtomicOperationSerializer<SetValueOperation>
    {
        #region Private members

        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// Holds one creator per value Type, built on first use; the concurrent dictionary lets
        /// several threads deserialize at once.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ISetValueOperationCreator> _creators = new();
        #endregion

        #region Constructor

        public SetValueOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema) : base(OperationIds.SetValue)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        #endregion

        #region Overrides of AtomicOperationSerializer<SetValueOperation>

        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));

            // The reads follow the order SerializeOperation writes in. The definition id comes
            // first because its ValueType is needed to decode the value, which comes last.
            TypeDefinitionId definitionId = dataStream.DeserializeTypeDefinitionId();
            ITypeDefinition typeDefinition = _typeDefinitionSchema.GetTypeDefinition(definitionId);

            var objectId = dataStream.DeserializeRepositoryObjectId();
            var fieldId = dataStream.DeserializeDataValueFieldId();

            object newValue = dataStream.DeserializeCustomType(typeDefinition.ValueType);

            return GetCreator(typeDefinition.ValueType).CreateOperation(objectId, fieldId, newValue);
        }

        protected override void SerializeOperation(SetValueOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));

            // Maps the operation's CLR value type to its definition. The reader resolves the
            // written id through the same schema, so both sides need this type registered.
            ITypeDefinition typeDefinition = _typeDefinitionSchema.GetTypeDefinition(operation.ValueType);

            dataStream.SerializeTypeDefinitionId(typeDefinition.TypeDefinitionId);
            dataStream.SerializeRepositoryObjectId(operation.ObjectId);
            dataStream.SerializeDataFieldId(operation.FieldId);
            dataStream.SerializeCustomType(operation.ValueType, operation.NewValue);
        }

        #endregion

        #region Helper functions

        private ISetValueOperationCreator GetCreator(Type operationValueType)
        {
            return _creators.GetOrAdd(operationValueType, operationType =>
            {
                // Closes the open generic over the value type, so int gives
                // SetValueOperationCreator<int>. Under contention GetOrAdd may run this factory
                // more than once, but only one result is stored.
                var creator = (ISetValueOperationCreator)Activator.CreateInstance(
                    typeof(SetValueOperationCreator<>).MakeGenericType(operationType));

                ThrowIf.Variable.IsNull(creator, nameof(creator));

                return creator;
            });
        }

        #endregion
    }
}
