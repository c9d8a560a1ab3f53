/*
 * Registers LinearWeight with the data provider. This is the common value object, separate from
 * the KilogramPerMeter unit definition, and it has its own id and converter.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class LinearWeightTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(LinearWeight);

    public string LocalizedName { get; } = Strings.LinearWeight;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{C67F53C3-6D6A-4902-9145-AE0FDF9D4078}"));

    public IDtoConverter DtoConverter { get; } = new DtoLinearWeightConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // New fields begin at LinearWeight.Default.
        return new DataField<LinearWeight>(LinearWeight.Default);
    }
}
