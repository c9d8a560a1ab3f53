/*
 * Describes the KilogramPerMeter unit from the SI unit types to the data provider, with its own
 * converter and a fixed id. The type is usable in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class KilogramPerMeterTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(KilogramPerMeter);

    public string LocalizedName { get; } = Strings.KilogramPerMeter;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("7C302ABE-6FD8-4700-8364-0941D508C2DA"));

    public IDtoConverter DtoConverter { get; } = new DtoKilogramPerMeterConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // New fields start at KilogramPerMeter.Zero, not at an uninitialized value.
        return new DataField<KilogramPerMeter>(KilogramPerMeter.Zero);
    }
}
