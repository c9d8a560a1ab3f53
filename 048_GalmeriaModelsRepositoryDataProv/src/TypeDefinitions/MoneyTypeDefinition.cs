/*
 * Registers the Money value object with the data provider under a fixed type id, converted by
 * DtoMoneyConverter and allowed in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class MoneyTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Money);

    public string LocalizedName { get; } = Strings.Money;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{B56E5F62-74DB-4fb1-951D-D15614B0AC13}"));

    public IDtoConverter DtoConverter { get; } = new DtoMoneyConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // Fields begin at Money.Default rather than a zero amount built here.
        return new DataField<Money>(Money.Default);
    }
}
