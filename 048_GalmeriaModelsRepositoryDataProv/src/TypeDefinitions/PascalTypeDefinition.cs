/*
 * Registers the Pascal pressure unit with the data provider under a fixed type id. It uses
 * DtoPascalConverter and is allowed in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class PascalTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Pascal);

    public string LocalizedName { get; } = Strings.Pascal;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("4A5B24FB-74CA-427A-9E28-B170EEDB1F4B"));

    public IDtoConverter DtoConverter { get; } = new DtoPascalConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // A freshly created field holds Pascal.Zero.
        return new DataField<Pascal>(Pascal.Zero);
    }
}
