/*
 * Type definition for set values. ValueType reports IReadOnlySet<T>, and each CreateField call
 * returns a new DataSetField<T>. Whether it may be used in custom families is set by the caller.
 * The converter, id and name must be non-null and are exposed unchanged.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;

namespace Galmeria.ModelsRepository.DataProvider;

internal sealed class GenericSetTypeDefinition<T> : IGenericSetTypeDefinition<T> 
{
    public GenericSetTypeDefinition(IDtoConverter converter, TypeDefinitionId typeDefinitionId, string localizedName, bool canUseInCustomFamilies)
    {
        Guard.ThrowIf.Argument.IsNull(localizedName, nameof(localizedName));
        Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
        Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

        DtoConverter     = converter;
        TypeDefinitionId = typeDefinitionId;
        LocalizedName    = localizedName;
        CanUseInCustomFamilies = canUseInCustomFamilies;
    }

    public Type ValueType
        => typeof(IReadOnlySet<T>);

    public string LocalizedName { get; }

    public IDtoConverter DtoConverter { get; }

    public TypeDefinitionId TypeDefinitionId { get; }

    public bool CanUseInCustomFamilies { get; }

    public IDataField CreateField()
        => new DataSetField<T>();
}
