/*
 * Describes GraphicSymbolPath to the data provider with a fixed type id, its own DTO converter and
 * permission for custom families.
 */
using System;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class GraphicSymbolPathTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(GraphicSymbolPath);

    public string LocalizedName { get; } = Strings.GraphicSymbolPath;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("298567C7-B6A8-4020-9D62-E5D695223587"));

    public IDtoConverter DtoConverter { get; } = new DtoGraphicSymbolPathConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // No shared empty value is used here: each new field gets a fresh GraphicSymbolPath built
        // from an empty string.
        return new DataField<GraphicSymbolPath>(new GraphicSymbolPath(string.Empty));
    }
}
