/*
 * Describes CustomEnumValue as a field type. It implements ICustomEnumValueTypeDefinition instead
 * of ITypeDefinition directly, uses its own DTO converter, and allows use in custom families.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class CustomEnumValueTypeDefinition : ICustomEnumValueTypeDefinition
{
    public Type ValueType => typeof(CustomEnumValue);

    public string LocalizedName { get; } = Resources.Strings.Enum;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("E8E2A2EC-E300-4510-9E4D-FFD5FBF996A7"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoCustomEnumValueConverter();

    public IDataField CreateField()
    {
        // New fields hold a CustomEnumValue built from string.Empty rather than a null value.
        return new DataField<CustomEnumValue>(new CustomEnumValue(string.Empty));
    }
}
