/*
 * Describes Color as a field type. Values go through the generic default converter instead of a
 * dedicated one, and custom families may use it.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class ColorTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Color);

    public string LocalizedName { get; } = Resources.Strings.Color;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("E0BE0AF2-23EE-4152-A5D7-BEC7E92373B8"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<Color>();

    public IDataField CreateField()
    {
        // New fields hold a Color made by its parameterless constructor rather than a named
        // default.
        return new DataField<Color>(new Color());
    }
}
