using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Api.Repository.Components;

/// <summary>
/// Reports no editable type definitions at all, as an empty list rather than null.
/// </summary>
internal sealed class EmptyConcurrentEditableTypeDefinitionProvider : IConcurrentEditableTypeDefinitionProvider
{
    public IReadOnlyList<ITypeDefinition> TypeDefinitions { get; } = Array.Empty<ITypeDefinition>();
}
