/*
 * Reads and writes a sequence of typed values on one seekable stream. Primitives, strings and
 * GUIDs go through the protobuf-net type model as length-prefixed fields, and the field number
 * marks the kind of value. Schema types may be swapped for their DTO form through a converter map,
 * and position markers are written as raw fixed-size bytes. A reader must call the Deserialize
 * methods in the same order, and for the same kinds of value, as the writer did. While alive, the
 * instance resolves type names for the shared type model through OnDynamicTypeFormatting, and
 * disposal detaches that handler and disposes the stream.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Buffers;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Serialization.Implementation;
using Galmeria.Scaffolding;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.DataStream.Implementation
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed.")]
    internal sealed class BinaryDataStream : BaseDisposable, ISeekableDataStream, ISeekableByMarkersDataStream
    {
        /// <summary>
        /// During dynamic type resolution, a type or assembly name that begins with OldCommonPrefix
        /// is retried with NewCommonPrefix in its place.
        /// </summary>
        private const string OldCommonPrefix = "Galmeria.Common.";
        private const string NewCommonPrefix = "Prisarix.Common.";

        private readonly IConcurrentTypeFullNamesCache typeFullNamesCache;

        #region Prefixes

        /// <summary>
        /// Each prefix is the protobuf field number written before a value and expected again when
        /// it is read back, so a value must be read with the method that matches the one that wrote
        /// it. PositionMarkerPrefix is the exception: it is written as a single raw byte.
        /// </summary>
        private const byte BoolPrefix = 1;
        private const byte BytePrefix = 2;
        private const byte IntPrefix = 3;
        private const byte LongPrefix = 4;
        private const byte GuidPrefix = 5;
        private const byte StringPrefix = 6;
        private const byte CustomTypePrefix = 7;
        private const byte PositionMarkerPrefix = 8;
        private const byte UIntPrefix = 9;

        #endregion

        /// <summary>
        /// Base128 writes a varint field header carrying the prefix, then a varint length, then the
        /// payload.
        /// </summary>
        private const PrefixStyle LengthPrefixStyle = PrefixStyle.Base128;
        private const int PrefixSizeInBytes = 1;
        private const int PositionMarkerSizeInBytes = 8;

        /// <summary>
        /// Nine bytes: one prefix byte plus the eight-byte marker, which is exactly the distance
        /// SeekByPreviousPositionMarker steps back.
        /// </summary>
        private const int PositionMarkerWithPrefixSizeInBytes =
            PrefixSizeInBytes + PositionMarkerSizeInBytes;


        /// <summary>
        /// The model is shared with other streams from the same factory, and this instance adds its
        /// own DynamicTypeFormatting handler to it.
        /// </summary>
        private readonly TypeModel runtimeTypeModel;

        /// <summary>
        /// Maps a schema value type to its converter; an entry may hold null, which the custom-type
        /// methods treat as having no converter.
        /// </summary>
        private readonly ConstantDictionary<Type, IDtoConverter> dtoConverters;

        /// <summary>
        /// Owned by this instance and disposed together with it.
        /// </summary>
        private readonly Stream stream;

        public BinaryDataStream(
            IConcurrentTypeFullNamesCache typeFullNamesCache,
            TypeModel typeModel,
            ConstantDictionary<Type, IDtoConverter> dtoConverters,
            Stream stream)
        {
            ThrowIf.Argument.IsNull(typeModel, nameof(typeModel));
            ThrowIf.Argument.IsStructNotInitialized(dtoConverters.IsValid, nameof(dtoConverters));
            ThrowIf.Argument.IsNull(stream, nameof(stream));
            ThrowIf.Argument.IsNull(typeFullNamesCache, nameof(typeFullNamesCache));

            // Markers and SeekByPreviousPositionMarker move the position backwards, so a
            // forward-only stream is refused up front.
            if (!stream.CanSeek)
            {
                throw new NotSupportedException("Stream must be seekable");
            }

            this.typeFullNamesCache = typeFullNamesCache;
            this.stream = stream;
            runtimeTypeModel = typeModel;
            // This handler must be removed again in FreeManagedResources; otherwise the shared
            // model keeps this instance reachable and keeps calling it.
            runtimeTypeModel.DynamicTypeFormatting += OnDynamicTypeFormatting;
            this.dtoConverters = dtoConverters;
        }


        /// <summary>
        /// Resolves a formatted type name raised by the type model to a Type. It tries the cache
        /// first, then parses the name and retries old-prefix names with the new prefix, and
        /// finally calls Type.GetType on the name as given, which throws if nothing is found. An
        /// empty name leaves args.Type untouched.
        /// </summary>
        private void OnDynamicTypeFormatting(
            object? sender,
            TypeFormatEventArgs args)
        {
            var fullTypeName = args.FormattedName;

            if (String.IsNullOrEmpty(fullTypeName))
            {
                return;
            }

            if (typeFullNamesCache.TryGetValue(fullTypeName, out Type type))
            {
                args.Type = type;
            }
            else
            {
                try
                {
                    // Only the part before the first comma is the type name; anything after it is
                    // the assembly part.
                    ReadOnlySpan<char> fullTypeNameSpan = fullTypeName.AsSpan();
                    var indexOfFirstComma = fullTypeNameSpan.IndexOf(',');
                    var typeNameSpan = indexOfFirstComma >= 0
                        ? fullTypeNameSpan.Slice(0, indexOfFirstComma)
                        : fullTypeNameSpan;

                    if (typeNameSpan.StartsWith(
                            OldCommonPrefix,
                            StringComparison.Ordinal))
                    {
                        // For OldCommonPrefix + "Data.Item, " + OldCommonPrefix + "Data", the type
                        // name becomes NewCommonPrefix + "Data.Item" and is first looked up by
                        // Type.GetType without an assembly name and without throwing.
                        var nameWithNewPrefix =
                            NewCommonPrefix + typeNameSpan[OldCommonPrefix.Length..].ToString();

                        if (Type.GetType(nameWithNewPrefix, false) is { } typeFromWellKnowAssemblies)
                        {
                            args.Type = typeFromWellKnowAssemblies;

                            return;
                        }

                        // If that lookup fails and an assembly part exists, its first element,
                        // trimmed, is taken as the assembly name. When it carries the old prefix,
                        // the assembly is loaded under the new prefix and searched for the renamed
                        // type.
                        if (indexOfFirstComma >= 0)
                        {
                            ReadOnlySpan<char> rightHandPart = fullTypeNameSpan.Slice(
                                indexOfFirstComma + 1,
                                fullTypeNameSpan.Length - indexOfFirstComma - 1);

                            var indexOfSecondComma = rightHandPart.IndexOf(',');
                            var assemblySpan = indexOfSecondComma >= 0
                                ? rightHandPart.Slice(0, indexOfSecondComma).Trim()
                                : rightHandPart;

                            if (assemblySpan.StartsWith(OldCommonPrefix, StringComparison.Ordinal))
                            {
                                // Assembly.Load throws when no assembly with the renamed name can
                                // be found, and that exception ends the resolution.
                                Assembly assembly = Assembly.Load(
                                    NewCommonPrefix + assemblySpan[OldCommonPrefix.Length..].ToString());
                                type = assembly.GetType(nameWithNewPrefix, false)!;

                                if (type != null)
                                {
                                    args.Type = type;

                                    return;
                                }
                            }
                        }

                        // Every renamed lookup has failed, so the original name is resolved as it
                        // is, and a failure throws.
                        args.Type = Type.GetType(fullTypeName, true)!;
                    }
                    else
                    {
                        args.Type = Type.GetType(fullTypeName, true)!;
                    }
                }
                finally
                {
                    // This runs on the early returns as well, so every resolved name is cached
                    // under the original formatted name. A failed resolution leaves the cache
                    // unchanged, and the next request for that name retries.
                    if (args.Type != null!)
                    {
                        typeFullNamesCache.TryAdd(fullTypeName, args.Type);
                    }
                }
            }
        }


        public long Position
        {
            get
            {
                ThrowIfDisposed();

                return stream.Position;
            }
        }


        public long Length
        {
            get
            {
                ThrowIfDisposed();

                return stream.Length;
            }
        }


        #region Private methods

        /// <summary>
        /// Reads one length-prefixed field with the given field number into a new instance of the
        /// type. Any failure, including a null result, is wrapped in CannotDeserializeException
        /// with the type and prefix in its message.
        /// </summary>
        private object Deserialize(
            Type type,
            int prefix)
        {
            try
            {
                object deserializedObject = runtimeTypeModel.DeserializeWithLengthPrefix(
                    stream,
                    null,
                    type,
                    LengthPrefixStyle,
                    prefix);

                ThrowIf.Variable.IsNull(deserializedObject, nameof(deserializedObject));

                return deserializedObject;
            }
#pragma warning disable CA1031
            catch (Exception exception)
#pragma warning restore CA1031
            {
                throw new CannotDeserializeException(
                    $"Error deserializing type {type} with prefix {prefix}",
                    exception);
            }
        }


        private T Deserialize<T>(
            int prefix)
        {
            return (T)Deserialize(typeof(T), prefix);
        }


        /// <summary>
        /// Writes the value as one length-prefixed field numbered by prefix, using typeof(T) rather
        /// than the runtime type, so the declared type picks the model entry.
        /// </summary>
        private void Serialize<T>(
            T value,
            int prefix)
        {
            runtimeTypeModel.SerializeWithLengthPrefix(
                stream,
                value,
                typeof(T),
                LengthPrefixStyle,
                prefix);
        }

        #endregion

        #region IBinaryDataStream members

        public void SerializeBool(bool value)
        {
            ThrowIfDisposed();

            Serialize(value, BoolPrefix);
        }


        public bool DeserializeBool()
        {
            ThrowIfDisposed();

            return Deserialize<bool>(BoolPrefix);
        }


        public void SerializeByte(byte value)
        {
            ThrowIfDisposed();

            Serialize(value, BytePrefix);
        }


        public byte DeserializeByte()
        {
            ThrowIfDisposed();

            return Deserialize<byte>(BytePrefix);
        }


        public void SerializeInt(int value)
        {
            ThrowIfDisposed();

            Serialize(value, IntPrefix);
        }


        public int DeserializeInt()
        {
            ThrowIfDisposed();

            return Deserialize<int>(IntPrefix);
        }


        public void SerializeUInt(uint value)
        {
            ThrowIfDisposed();

            Serialize(value, UIntPrefix);
        }


        public uint DeserializeUInt()
        {
            ThrowIfDisposed();

            return Deserialize<uint>(UIntPrefix);
        }


        public void SerializeLong(long value)
        {
            ThrowIfDisposed();

            Serialize(value, LongPrefix);
        }


        public long DeserializeLong()
        {
            ThrowIfDisposed();

            return Deserialize<long>(LongPrefix);
        }


        public void SerializeGuid(Guid value)
        {
            ThrowIfDisposed();

            Serialize(value, GuidPrefix);
        }


        public Guid DeserializeGuid()
        {
            ThrowIfDisposed();

            return Deserialize<Guid>(GuidPrefix);
        }


        public void SerializeString(string value)
        {
            ThrowIfDisposed();
            // A null string is refused here, before any bytes are written.
            ThrowIf.Argument.IsNull(value, nameof(value));

            Serialize(value, StringPrefix);
        }


        public string DeserializeString()
        {
            ThrowIfDisposed();

            return Deserialize<string>(StringPrefix);
        }


        /// <summary>
        /// A value of a schema type is written as its DTO (when its type definition has a converter)
        /// in one length-prefixed field with the custom-type prefix.
        /// </summary>
        public void SerializeCustomType(Type type, object value)
        {
            ThrowIfDisposed();
            ThrowIf.Argument.IsNull(type, nameof(type));
            ThrowIf.Argument.IsNull(value, nameof(value));

            // DeserializeCustomType must be given the same Type, so that the same branch, and
            // therefore the same DTO or plain encoding, is chosen when reading.
            if (dtoConverters.TryGetValue(type, out IDtoConverter? converter) && converter is not null)
            {
                runtimeTypeModel.SerializeWithLengthPrefix(
                    stream,
                    converter.ToDtoDirect(value),
                    converter.DtoType,
                    LengthPrefixStyle,
                    CustomTypePrefix);

                return;
            }

            runtimeTypeModel.SerializeWithLengthPrefix(stream, value, type, LengthPrefixStyle, CustomTypePrefix);
        }


        public object DeserializeCustomType(Type type)
        {
            ThrowIfDisposed();
            ThrowIf.Argument.IsNull(type, nameof(type));

            if (dtoConverters.TryGetValue(type, out IDtoConverter? converter) && converter is not null)
            {
                // Reads the DTO type from the stream and converts it back; this mirrors the
                // converter branch in SerializeCustomType.
                return converter.FromDtoDirect(Deserialize(converter.DtoType, CustomTypePrefix));
            }

            return Deserialize(type, CustomTypePrefix);
        }


        public void SerializePositionMarker(long position)
        {
            ThrowIfDisposed();

            // The marker is stored big-endian on every platform: position 258 is written as the
            // prefix byte 8 followed by 00 00 00 00 00 00 01 02.
            byte[] bytes = BitConverter.GetBytes(position);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            stream.WriteByte(PositionMarkerPrefix);
            stream.Write(bytes, 0, PositionMarkerSizeInBytes);
        }


        public long DeserializePositionMarker()
        {
            ThrowIfDisposed();

            // The single prefix byte must match before the eight payload bytes are read.
            byte streamByte = (byte)stream.ReadByte();

            if (streamByte != PositionMarkerPrefix)
            {
                // Steps back over the byte just read, then throws.
                stream.Seek(-1, SeekOrigin.Current);

                throw new InvalidOperationException("Incorrect prefix, data can't be read");
            }

            var buffer = new byte[PositionMarkerSizeInBytes];

            int registeredLength = stream.Read(buffer, 0, PositionMarkerSizeInBytes);
            if (registeredLength != PositionMarkerSizeInBytes)
            {
                // A short read of the payload is undone by stepping back over the payload bytes
                // that were read.
                stream.Seek(-registeredLength, SeekOrigin.Current);

                throw new InvalidOperationException(
                    "There is no position marker on current position");
            }

            // Reverses the big-endian layout written by SerializePositionMarker into the machine
            // order that BitConverter expects.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(buffer);
            }

            return BitConverter.ToInt64(buffer, 0);
        }


        /// <summary>
        /// Jumps to the offset held in a marker that ends exactly at the current position, such as
        /// one written just before by SerializePositionMarker. Reading the marker moves the pointer
        /// back to where it started, and the final seek then goes to the decoded offset.
        /// </summary>
        public void SeekByPreviousPositionMarker()
        {
            ThrowIfDisposed();

            // Fewer than nine bytes before the current position cannot hold a marker.
            if (stream.Position < PositionMarkerWithPrefixSizeInBytes)
            {
                throw new InvalidOperationException(
                    "There is no position marker right before current position");
            }

            // Следующая операция переведет указатель на позицию с маркером
            stream.Seek(-PositionMarkerWithPrefixSizeInBytes, SeekOrigin.Current);

            long position;

            try
            {
                position = DeserializePositionMarker();
            }
            catch
            {
                // Вернём указатель на место и выбросим исключение
                stream.Seek(PositionMarkerWithPrefixSizeInBytes, SeekOrigin.Current);

                throw;
            }

            stream.Seek(position, SeekOrigin.Begin);
        }

        #endregion

        #region ISeekableDataStream members

        public void SeekToBegin()
        {
            ThrowIfDisposed();

            stream.Seek(0, SeekOrigin.Begin);
        }


        /// <summary>
        /// Drops every byte after the current position, for example after rewriting content that is
        /// shorter than what was there before; the stream must be writable.
        /// </summary>
        public void TrimLengthToCurrentPosition()
        {
            ThrowIfDisposed();

            stream.SetLength(stream.Position);
        }
        #endregion

        #region IDataStream members

        public void Flush()
        {
            ThrowIfDisposed();

            stream.Flush();
        }


        public void Seek(long offset, SeekOrigin origin)
        {
            ThrowIfDisposed();

            stream.Seek(offset, origin);
        }

        #endregion

        #region Disposable members

        /// <summary>
        /// Detaches the handler added in the constructor before disposing the owned stream.
        /// </summary>
        protected override void FreeManagedResources()
        {
            runtimeTypeModel.DynamicTypeFormatting -= OnDynamicTypeFormatting;
            stream.Dispose();
        }

        #endregion
    }
}
