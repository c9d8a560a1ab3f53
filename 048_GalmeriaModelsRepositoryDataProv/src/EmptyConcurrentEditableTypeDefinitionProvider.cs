using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Reports no editable type definitions at all, as an empty list rather than null.
/// The platform start registers it, as 051 does by hand.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class EmptyConcurrentEditableTypeDefinitionProvider : IConcurrentEditableTypeDefinitionProvider
{
    public IReadOnlyList<ITypeDefinition> TypeDefinitions { get; } = Array.Empty<ITypeDefinition>();
}
