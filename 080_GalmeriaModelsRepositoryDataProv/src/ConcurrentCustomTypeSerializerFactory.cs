using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider.TypesConverters.Serialization;

namespace Galmeria.ModelsRepository.DataProvider.Serialization.Implementation;

/// <remarks>
///     This class is thread-safe, factory methods uses only passed arguments and own read-only fields.
/// </remarks>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentCustomTypeSerializerFactory : IConcurrentCustomTypeSerializerFactory
{
    /// <summary>
    /// Each call builds and compiles a new model, so callers should cache the result instead of
    /// creating one per use.
    /// </summary>
    public IConcurrentCustomTypeSerializer Create(IEnumerable<ITypeDefinition> typeDefinitions)
    {
        // Checked here too so a null argument fails before a serializer is constructed.
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);
        return new ConcurrentCustomTypeSerializer(typeDefinitions);
    }
}
