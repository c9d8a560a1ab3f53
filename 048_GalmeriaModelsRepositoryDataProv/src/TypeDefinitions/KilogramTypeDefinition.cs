/*
 * Registers the Kilogram SI unit with the data provider under a fixed type id, paired with
 * DtoKilogramConverter and allowed in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class KilogramTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Kilogram);

    public string LocalizedName { get; } = Strings.Kilogram;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{16DAE15C-5D22-4FD7-9971-CC9605637AFF}"));

    public IDtoConverter DtoConverter { get; } = new DtoKilogramConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // A freshly created field holds Kilogram.Zero.
        return new DataField<Kilogram>(Kilogram.Zero);
    }
}
