/*
 * Describes the Length value object from the common value objects to the data provider. It has its
 * own DTO converter, a fixed id and custom-family use.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class LengthTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Length);

    public string LocalizedName { get; } = Strings.Length;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("92258B7A-97FA-443c-BFFD-2D2F825655E2"));

    public IDtoConverter DtoConverter { get; } = new DtoLengthConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // Uses Length.Default, not a literal zero, as the starting value of a new field.
        return new DataField<Length>(Length.Default);
    }
}
