/*
 * Describes the lighting value Luminance to the data provider with a fixed id,
 * DtoLuminanceConverter and permission for custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Lighting;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class LuminanceTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Luminance);

    public string LocalizedName { get; } = Strings.Luminance;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{11E3FA0F-EDB1-4cea-B44A-8D46B16415AA}"));

    public IDtoConverter DtoConverter { get; } = new DtoLuminanceConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // Fields start from Luminance.Default, the type's own default value.
        return new DataField<Luminance>(Luminance.Default);
    }
}
