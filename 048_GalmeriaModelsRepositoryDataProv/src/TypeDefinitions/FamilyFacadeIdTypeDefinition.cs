/*
 * Registers FamilyFacadeId with the data provider under a fixed type id. It pairs the type with
 * its own DTO converter and allows it in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class FamilyFacadeIdTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(FamilyFacadeId);

    public string LocalizedName { get; } = Strings.FamilyId;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("33037B53-E30B-452B-B00F-D548DD5F0144"));

    public IDtoConverter DtoConverter { get; } = new DtoFamilyFacadeIdConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // New fields start from FamilyFacadeId.Empty, not from a null reference.
        return new DataField<FamilyFacadeId>(FamilyFacadeId.Empty);
    }
}
