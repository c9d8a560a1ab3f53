/*
 * Turns `TypedObject` values into protobuf bytes and back. It uses a `TypeModel` compiled once in
 * the constructor from the given type definitions. Each call finds the definition by exact value
 * `Type`, takes the DTO type from its converter or falls back to the value type, and converts
 * between value and DTO around the protobuf call. `Serialize` and `Deserialize` share the prefix
 * style and field number, so bytes written by one are read by the other. Nothing changes after
 * construction.
 */
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Galmeria.ModelsRepository.DataProvider.Serialization.Implementation;

/// <remarks>
///     This class is thread-safe since all accessible fields are read-only and thread-safe.
/// </remarks>
internal sealed class ConcurrentCustomTypeSerializer : IConcurrentCustomTypeSerializer
{
    private readonly ConstantDictionary<Type, ITypeDefinition> _definitionByValueType;
    private readonly TypeModel                                 _typeModel;

    public ConcurrentCustomTypeSerializer(IEnumerable<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);

        // Keyed by exact `ValueType`, so a subclass of a registered value type finds no
        // definition.
        _definitionByValueType = typeDefinitions.ToConstantDictionary(t => t.ValueType);
        // Only the DTO types of these definitions, and the types they reach, are known to the
        // compiled model.
        _typeModel             = RunTimeModelFactory.GenerateRuntimeTypeModelWithDtoTypes(_definitionByValueType.Values);
    }

    /// <summary>
    /// The value is converted to its DTO (when its type definition has a converter) and written as
    /// one length-prefixed field, which also carries primitive DTOs such as double or string.
    /// </summary>
    public byte[] Serialize(TypedObject typedObject)
    {
        Guard.ThrowIf.Argument.IsNull(typedObject);

        var typeDefinition = GetTypeDefinition(typedObject.Type);
        var converter = typeDefinition.DtoConverter;
        var dto = converter is null ? typedObject.Value : converter.ToDtoDirect(typedObject.Value);
        // Without a converter the raw value is written and its definition's `ValueType` is passed
        // as the type.
        var dtoType = converter?.DtoType ?? typeDefinition.ValueType;

        using var stream = new MemoryStream();
        _typeModel.SerializeWithLengthPrefix(stream, dto, dtoType, LengthPrefixStyle, FieldNumber);
        return stream.ToArray();
    }

    public object Deserialize(DtoTypedObject dtoTypedObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoTypedObject);

        var typeDefinition = GetTypeDefinition(dtoTypedObject.ValueType);
        var converter = typeDefinition.DtoConverter;
        var dtoType = converter?.DtoType ?? typeDefinition.ValueType;

        // The stream only reads the stored bytes and cannot alter them.
        using var stream = new MemoryStream(dtoTypedObject.DtoValue, writable: false);
        // Passing null as the existing instance makes protobuf create a new DTO. The prefix style
        // and field number must match `Serialize`, or the length prefix is misread.
        var dto = _typeModel.DeserializeWithLengthPrefix(stream, null, dtoType, LengthPrefixStyle, FieldNumber);
        Guard.ThrowIf.Variable.IsNull(dto);

        return converter is null ? dto : converter.FromDtoDirect(dto);
    }

    private ITypeDefinition GetTypeDefinition(Type valueType)
    {
        // An unknown type fails here with `InvalidOperationException` before any bytes are
        // touched.
        if (!_definitionByValueType.TryGetValue(valueType, out var typeDefinition))
        {
            throw new InvalidOperationException($"There is no type definition for {valueType.FullName}");
        }

        return typeDefinition;
    }

    /// <summary>
    /// `Base128` means the length prefix is a varint. Changing either constant makes previously
    /// stored bytes unreadable.
    /// </summary>
    private const PrefixStyle LengthPrefixStyle = PrefixStyle.Base128;
    private const int FieldNumber = 1;
}
