/*
 * Exposes int as a data provider type with a fixed id, converted by the generic default converter.
 * New fields start at 0, and the type is allowed in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class IntTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(int);

    public string LocalizedName { get; } = Strings.Int;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("7B3F57BD-96D9-44BC-A3AC-B51DD9C9882F"));

    public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<int>();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField() => new DataField<int>(0);
}
