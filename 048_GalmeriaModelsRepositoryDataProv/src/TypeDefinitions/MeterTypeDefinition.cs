/*
 * Describes the Meter SI unit to the data provider. It is distinct from the Length value object
 * and has its own id and converter.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class MeterTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Meter);

    public string LocalizedName { get; } = Strings.Meter;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("486F1671-E570-4345-A00C-9939F449DDE5"));

    public IDtoConverter DtoConverter { get; } = new DtoMeterConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // New fields start at Meter.Zero.
        return new DataField<Meter>(Meter.Zero);
    }
}
