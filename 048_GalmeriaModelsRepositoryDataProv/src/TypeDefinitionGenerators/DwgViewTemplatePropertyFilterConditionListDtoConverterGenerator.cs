using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

/// <summary>
/// The list of filter conditions that 077's DWG view template property filter holds: the list that
/// <see cref="ListTypeDefinitionGenerator"/> makes of the aggregated condition definition.
/// </summary>
[AggregatingTypeDefinitionGenerator]
internal sealed class DwgViewTemplatePropertyFilterConditionListDtoConverterGenerator : IAggregatingTypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeSerializer);

        var conditionDefinition = new DwgViewTemplatePropertyFilterConditionDtoConverterGenerator().CreateTypeDefinition(customTypeSerializer);
        return TypeDefinitionWrapper.Create(conditionDefinition).GenerateTypeDefinition(new ListTypeDefinitionGenerator());
    }
}
