/*
 * Describes FamilyFieldIdentifier to the data provider: its localized name, a fixed type id, its
 * dedicated DTO converter, and a factory for fields. The type may be used in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class FamilyFieldIdentifierTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(FamilyFieldIdentifier);

    public string LocalizedName { get; } = Strings.FamilyFieldIdentifier;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("A91BE1A9-C36C-4BA8-9893-9138DE3B208F"));

    public IDtoConverter DtoConverter { get; } = new DtoFamilyFieldIdentifierConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // Fields start at FamilyFieldIdentifier.Empty, so a field never begins unset.
        return new DataField<FamilyFieldIdentifier>(FamilyFieldIdentifier.Empty);
    }
}
