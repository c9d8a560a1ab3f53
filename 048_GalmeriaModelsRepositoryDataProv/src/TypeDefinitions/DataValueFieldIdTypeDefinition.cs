/*
 * Describes DataValueFieldId as a field type with a dedicated DTO converter, localized name and
 * fixed identifier, and custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class DataValueFieldIdTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(DataValueFieldId);

    public string LocalizedName { get; } = Resources.Strings.DataValueFieldId;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("2251ABE5-5EBD-4C76-8F8A-37D6A52FF795"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDataValueFieldIdConverter();

    public IDataField CreateField()
    {
        // New fields get a DataValueFieldId built from string.Empty instead of a null value.
        return new DataField<DataValueFieldId>(new DataValueFieldId(string.Empty));
    }
}
