/*
 * Type definition for dictionary values. ValueType reports IReadOnlyDictionary<TKey, TValue>, and
 * each CreateField call returns a new DataDictionaryField of the same key and value types. Unlike
 * the list and set definitions, custom-family use is fixed to true rather than passed in. The
 * converter, id and name must be non-null.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;

namespace Galmeria.ModelsRepository.DataProvider;

internal sealed class GenericDictionaryTypeDefinition<TKey, TValue> : ITypeDefinition 
    where TKey : notnull
{
    public GenericDictionaryTypeDefinition(IDtoConverter converter, TypeDefinitionId typeDefinitionId, string localizedName)
    {
        Guard.ThrowIf.Argument.IsNull(localizedName, nameof(localizedName));
        Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
        Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

        DtoConverter     = converter;
        TypeDefinitionId = typeDefinitionId;
        LocalizedName    = localizedName;
    }

    public Type ValueType
        => typeof(IReadOnlyDictionary<TKey, TValue>);

    public string LocalizedName { get; }

    public IDtoConverter DtoConverter { get; }

    public TypeDefinitionId TypeDefinitionId { get; }

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
        => new DataDictionaryField<TKey, TValue>();
}
