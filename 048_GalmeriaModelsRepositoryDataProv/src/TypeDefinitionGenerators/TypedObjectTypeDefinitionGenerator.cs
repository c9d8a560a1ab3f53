/*
 * Builds the typed-object type definition from a custom type serializer, passed in through a
 * typed-object converter; unlike the per-item generators it takes no item definition and has no
 * type parameters.
 */
using Galmeria.ModelsRepository.DataProvider.TypeDefinitions;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitionGenerators;

[AggregatingTypeDefinitionGenerator]
internal sealed class TypedObjectTypeDefinitionGenerator : IAggregatingTypeDefinitionGenerator
{
    public ITypeDefinition CreateTypeDefinition(IConcurrentCustomTypeSerializer customTypeSerializer)
    {
        Guard.ThrowIf.Argument.IsNull(customTypeSerializer);

        return new TypedObjectTypeDefinition(new DtoTypedObjectConverter(customTypeSerializer));
    }
}
