/*
 * Creates BinaryDataStream instances, either over files opened by the stream opener or over a
 * stream the caller supplies. The protobuf-net type model and the map from schema value types to
 * DTO converters are built once in the constructor. They are then shared, together with the
 * type-name cache, by every stream the factory creates.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.DataStream.Implementation
{
    /// <summary>
    /// One instance exists for the lifetime scope tagged with IApplicationLifetimeTag, so the model
    /// built below is reused across that scope.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentBinaryDataStreamFactory : IConcurrentSeekableBinaryDataStreamFactory
    {
        private readonly IStreamOpener streamOpener;
        private readonly ProtoBuf.Meta.TypeModel runtimeTypeModel;
        private readonly ConstantDictionary<Type, IDtoConverter> dtoConverters;
        private readonly IConcurrentTypeFullNamesCache typeFullNamesCache;


        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "Reviewed")]
        public ConcurrentBinaryDataStreamFactory(
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            IStreamOpener streamOpener,
            IConcurrentTypeModelFactory typeModelFactory,
            IConcurrentTypeFullNamesCache typeFullNamesCache)
        {
            ThrowIf.Argument.IsNull(typeFullNamesCache, nameof(typeFullNamesCache));
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            ThrowIf.Argument.IsNull(streamOpener, nameof(streamOpener));
            ThrowIf.Argument.IsNull(typeModelFactory, nameof(typeModelFactory));

            this.streamOpener = streamOpener;
            this.typeFullNamesCache = typeFullNamesCache;

            // The model is built from the schema only here; every stream created later reuses it
            // and adds its own type-resolution handler to it.
            runtimeTypeModel = typeModelFactory.Create(typeDefinitionSchema);

            // Entries whose DtoConverter is null are kept, and BinaryDataStream treats those types
            // as written without conversion.
            dtoConverters = typeDefinitionSchema.TypeDefinitions.ToConstantDictionary(
                typeDefinition => typeDefinition.ValueType,
                typeDefinition => typeDefinition.DtoConverter);
        }

        #region ISeekableBinaryDataStreamFactory members

        public ISeekableDataStream CreateSeekableDataStream(
            string filePath,
            bool isReadOnly)
        {
            ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            return CreateBinaryDataStream(filePath, isReadOnly);
        }


        public IDataStream CreateDataStream(string filePath, bool isReadOnly)
        {
            ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            return CreateBinaryDataStream(filePath, isReadOnly);
        }


        /// <summary>
        /// The caller's stream must be seekable, or the BinaryDataStream constructor throws
        /// NotSupportedException; the new data stream takes ownership of it and disposes it.
        /// </summary>
        public IDataStream CreateDataStream(Stream stream)
        {
            ThrowIf.Argument.IsNull(stream, nameof(stream));

            return new BinaryDataStream(typeFullNamesCache, runtimeTypeModel, dtoConverters, stream);
        }


        public ISeekableByMarkersDataStream CreateSeekableByMarkersDataStream(
            string filePath,
            bool isReadOnly)
        {
            ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            return CreateBinaryDataStream(filePath, isReadOnly);
        }

        #endregion

        /// <summary>
        /// All three file-based methods return the same BinaryDataStream type, which implements
        /// every interface they promise, and it owns the file stream that was opened.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private BinaryDataStream CreateBinaryDataStream(
            string filePath,
            bool isReadOnly)
        {
            Stream stream = streamOpener.OpenStream(filePath, isReadOnly);

            return new BinaryDataStream(typeFullNamesCache, runtimeTypeModel, dtoConverters, stream);
        }
    }
}
