using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// The editable type definitions of the platform start: none, as the repository API (051) hands them to
	/// its comparators, functions and converters. Their schemas then hold what their attributes mark,
	/// and nothing generated per editable type.
	/// </summary>
	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	internal sealed class EmptyConcurrentEditableTypeDefinitionProvider : IConcurrentEditableTypeDefinitionProvider
	{
		public IReadOnlyList<ITypeDefinition> TypeDefinitions { get; } = Array.Empty<ITypeDefinition>();
	}
}
