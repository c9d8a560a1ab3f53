/*
 * Type definition for a single value of T that also carries a default. The constructor rejects a
 * null default along with a null converter, id or name. Every CreateField call builds a new
 * DataField<T> seeded with that same stored default, so a reference-type default is the same
 * object in each field. ValueType is T itself, and custom-family use is fixed to true.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;

namespace Galmeria.ModelsRepository.DataProvider;

internal sealed class GenericTypeDefinition<T> : ITypeDefinition 
{
    private readonly T _defaultValue;

    public GenericTypeDefinition(T defaultValue, IDtoConverter converter, TypeDefinitionId typeDefinitionId, string localizedName)
    {
        Guard.ThrowIf.Argument.IsNull(localizedName, nameof(localizedName));
        Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
        Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
        Guard.ThrowIf.Argument.IsNull(defaultValue, nameof(defaultValue));

        DtoConverter     = converter;
        TypeDefinitionId = typeDefinitionId;
        LocalizedName    = localizedName;
        _defaultValue    = defaultValue;
    }

    public Type ValueType
        => typeof(T);

    public string LocalizedName { get; }

    public IDtoConverter DtoConverter { get; }

    public TypeDefinitionId TypeDefinitionId { get; }

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
        => new DataField<T>(_defaultValue);
}
