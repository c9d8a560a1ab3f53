/*
 * Builds the protobuf-net type model for a schema, registering the schema's type definitions
 * together with their DTO types, and each call produces a new model.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Serialization.Implementation;
using ProtoBuf.Meta;

namespace Galmeria.DataStream.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentTypeModelFactory : IConcurrentTypeModelFactory
    {
        public TypeModel Create(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

            return RunTimeModelFactory.GenerateRuntimeTypeModelWithDtoTypes(
                typeDefinitionSchema.TypeDefinitions.AsEnumerable(),
                "Galmeria.ProtoBuf.RuntimeTypeModel");
        }
    }
}
