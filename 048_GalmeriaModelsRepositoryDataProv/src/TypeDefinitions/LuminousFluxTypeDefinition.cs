/*
 * Registers the lighting value LuminousFlux with the data provider under a fixed type id. It uses
 * its own DTO converter and is usable in custom families.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Lighting;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class LuminousFluxTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(LuminousFlux);

    public string LocalizedName { get; } = Strings.LuminousFlux;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{E51F900C-4377-4557-9197-6A6B96F0111A}"));

    public IDtoConverter DtoConverter { get; } = new DtoLuminousFluxConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // A new field is seeded with LuminousFlux.Default.
        return new DataField<LuminousFlux>(LuminousFlux.Default);
    }
}
