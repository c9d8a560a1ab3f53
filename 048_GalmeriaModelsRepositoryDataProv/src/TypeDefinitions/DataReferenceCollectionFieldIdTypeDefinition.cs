/*
 * Describes DataReferenceCollectionFieldId as a field type with its own DTO converter, localized
 * name and fixed identifier, and custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class DataReferenceCollectionFieldIdTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(DataReferenceCollectionFieldId);

    public string LocalizedName { get; } = Resources.Strings.DataReferenceCollectionFieldId;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("B4297572-8DFC-4D38-A087-1E30D8E8AE36"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDataReferenceCollectionFieldIdConverter();

    public IDataField CreateField()
    {
        // Each new field holds a freshly constructed identifier built from string.Empty, so the
        // field never starts out holding null.
        return new DataField<DataReferenceCollectionFieldId>(new DataReferenceCollectionFieldId(string.Empty));
    }
}
