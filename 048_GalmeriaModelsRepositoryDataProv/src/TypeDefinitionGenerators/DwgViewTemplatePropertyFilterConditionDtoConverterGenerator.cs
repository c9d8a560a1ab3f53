/*
 * Builds the type definition for view template property filter conditions, whose converter
 * delegates typed-object conversion to a converter built on the supplied custom type serializer.
 */
using Galmeria.ModelsRepository.DataProvider.TypeDefinitions;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[AggregatingTypeDefinitionGenerator]
internal sealed class DwgViewTemplatePropertyFilterConditionDtoConverterGenerator : IAggregatingTypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeSerializer);

        // Converters nest from the inside out: serializer, typed-object converter,
        // filter-condition converter, then the type definition.
        return new DwgViewTemplatePropertyFilterConditionTypeDefinition(
            new DtoDwgViewTemplatePropertyFilterConditionConverter(
                new DtoTypedObjectConverter(customTypeSerializer)));
    }
}
