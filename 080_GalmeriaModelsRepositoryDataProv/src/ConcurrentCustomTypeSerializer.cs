using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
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

        // Keys on ValueType but the model is built from each definition's DtoType, so both must
        // describe the same definition set.
        _definitionByValueType = typeDefinitions.ToConstantDictionary(t => t.ValueType);
        // The model is compiled once here and never changes afterwards, which is what lets
        // instances share it across threads.
        _typeModel             = RunTimeModelFactory.GenerateRuntimeTypeModelWithDtoTypes(_definitionByValueType.Values);
    }
}
