/*
 * Registers NestedFamilyFieldIdentifier with the data provider under a fixed id and a dedicated
 * DTO converter.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class NestedFamilyFieldIdentifierTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(NestedFamilyFieldIdentifier);

    public string LocalizedName { get; } = Strings.NestedFamilyFieldIdentifier;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("97A5F661-27C6-47CD-ABEA-E54095B5D1BA"));

    public IDtoConverter DtoConverter { get; } = new DtoNestedFamilyFieldIdentifierConverter();

    /// <summary>
    /// Unlike FamilyFieldIdentifier, this identifier type is not offered for custom families.
    /// </summary>
    public bool CanUseInCustomFamilies => false;

    public IDataField CreateField()
    {
        // New fields start from NestedFamilyFieldIdentifier.Empty.
        return new DataField<NestedFamilyFieldIdentifier>(NestedFamilyFieldIdentifier.Empty);
    }
}
