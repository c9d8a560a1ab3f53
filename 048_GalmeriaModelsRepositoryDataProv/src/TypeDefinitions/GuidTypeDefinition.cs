/*
 * Exposes System.Guid as a data provider type with a fixed id. It relies on the generic default
 * converter instead of a dedicated one and is allowed in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class GuidTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Guid);

    public string LocalizedName { get; } = Strings.Guid;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("2232288F-3456-4ECA-9536-6DEA6173D82F"));

    public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<Guid>();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // default(Guid) is Guid.Empty, so a new field holds the empty Guid until it is set.
        return new DataField<Guid>(default);
    }
}
