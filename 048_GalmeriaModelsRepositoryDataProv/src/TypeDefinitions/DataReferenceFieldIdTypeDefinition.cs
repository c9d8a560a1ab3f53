/*
 * Describes DataReferenceFieldId as a field type with a dedicated DTO converter, localized name
 * and fixed identifier, and custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class DataReferenceFieldIdTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(DataReferenceFieldId);

    public string LocalizedName { get; } = Resources.Strings.DataReferenceFieldId;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("EDAA046F-A647-4C96-8854-66DDF41F5591"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDataReferenceFieldIdConverter();

    public IDataField CreateField()
    {
        // New fields get an identifier constructed from string.Empty, so they never start as null.
        return new DataField<DataReferenceFieldId>(new DataReferenceFieldId(string.Empty));
    }
}
