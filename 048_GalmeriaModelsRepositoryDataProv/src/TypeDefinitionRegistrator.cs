/*
 * Finds every type marked with TypeDefinitionAttribute, checks that each implements
 * ITypeDefinition, and registers each one per request in the application lifetime scope.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

using Guard;

namespace Galmeria.ModelsRepository.DataProvider
{
	/// <summary>
	/// Тип регистрации определений типов.
	/// </summary>
	[CustomRegistrator]
	[SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
	[SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "<Pending>")]
	internal sealed class TypeDefinitionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
	{
		/// <inheritdoc/>
		public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(typesProvider);

			// A marked type that does not implement ITypeDefinition makes ThrowIfNotAssignableTo
			// throw rather than being skipped. When no type carries the attribute, an empty list
			// is returned.
			return typesProvider.TypesWithAttribute<TypeDefinitionAttribute>()
								.ThrowIfNotAssignableTo<ITypeDefinition>()
								.Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
								.ToList();
		}
	}
}
