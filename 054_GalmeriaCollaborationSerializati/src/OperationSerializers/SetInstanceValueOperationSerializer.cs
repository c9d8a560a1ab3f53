/*
 * Converts a SetInstanceValueOperation, whose value may be of any type, to and from a data stream.
 * The layout is the value type's definition id, then the instance field id, then the value. The
 * reader resolves the id through the schema and uses the definition's ValueType both to decode the
 * value and to pick a cached generic creator that builds the typed operation.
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
    /// Represents the <see cref="SetInstanceValueOperation" /> serializer.
    /// </summary>
    [AtomicOperationSerializer]
    internal sealed class SetInstanceValueOperationSerializer : AtomicOperationSerializer<SetInstanceValueOperation>
    {
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// Keyed by value type, and each entry is a SetInstanceValueOperationCreator closed over
        /// that type. GetCreator creates each entry on first use.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ISetInstanceValueOperationCreator> _creators = new ConcurrentDictionary<Type, ISetInstanceValueOperationCreator>();
        /// <summary>
        /// Initializes a new instance of the <see cref="SetInstanceValueOperationSerializer" /> class.
        /// </summary>
        /// <param name="typeDefinitionSchema">Type definition schema.</param>
        public SetInstanceValueOperationSerializer(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
            : base(2)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            _typeDefinitionSchema = typeDefinitionSchema;
        }

        /// <inheritdoc />
        public override Operation DeserializeOperation(IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            // The type id is read first because the value further on cannot be decoded until its
            // type is known.
            var typeDefinitionId = dataStream.DeserializeTypeDefinitionId();
            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(typeDefinitionId);
            var fieldId = dataStream.DeserializeInstanceFieldId();
            var newValue = dataStream.DeserializeCustomType(typeDefinition.ValueType);
            return GetCreator(typeDefinition.ValueType).CreateOperation(fieldId, newValue);
        }

        /// <inheritdoc />
        protected override void SerializeOperation(SetInstanceValueOperation operation, IDataStream dataStream)
        {
            ThrowIf.Argument.IsNull(dataStream, nameof(dataStream));
            ThrowIf.Argument.IsNull(operation, nameof(operation));
            var typeDefinition = _typeDefinitionSchema.GetTypeDefinition(operation.ValueType);
            dataStream.SerializeTypeDefinitionId(typeDefinition.TypeDefinitionId);
            dataStream.SerializeInstanceFieldId(operation.FieldId);
            // The value is written last using operation.ValueType. The reader uses the ValueType
            // of the definition it finds by id, so both must name the same type for the value to
            // read back correctly.
            dataStream.SerializeCustomType(operation.ValueType, operation.NewValue);
        }

        private ISetInstanceValueOperationCreator GetCreator(Type operationValueType)
        {
            return _creators.GetOrAdd(operationValueType, operationType =>
            {
                // Example: a ValueType of double yields SetInstanceValueOperationCreator<double>,
                // which is stored under typeof(double) and reused on later calls. Under contention
                // GetOrAdd may run this factory more than once, but it keeps only one result.
                var creator = (ISetInstanceValueOperationCreator)Activator.CreateInstance(typeof(SetInstanceValueOperationCreator<>).MakeGenericType(operationType));
                ThrowIf.Variable.IsNull(creator, nameof(creator));
                return creator;
            });
        }
    }
}
