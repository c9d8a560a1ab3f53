/*
 * Describes the NonNegativeScalar unit type to the data provider with a fixed id, its own
 * converter and custom-family use.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class NonNegativeScalarTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(NonNegativeScalar);

    public string LocalizedName { get; } = Strings.NonNegativeScalar;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("74E1BCFF-2673-45AC-84BA-B03F490B4984"));

    public IDtoConverter DtoConverter { get; } = new DtoNonNegativeScalarConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // Zero is the smallest value this type can hold, and new fields start there.
        return new DataField<NonNegativeScalar>(NonNegativeScalar.Zero);
    }
}
