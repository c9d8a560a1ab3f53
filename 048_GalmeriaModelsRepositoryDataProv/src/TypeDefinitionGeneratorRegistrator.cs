using System.Collections.Generic;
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
	/// Тип регистрации генераторов определений типов.
	/// </summary>
	[CustomRegistrator]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S1172:Unused method parameters should be removed", Justification = "<Pending>")]
	internal sealed class TypeDefinitionGeneratorRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
	{
		/// <inheritdoc/>
		public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
		{
			// Every type marked as a generator must implement ITypeDefinitionGenerator or
			// registration throws (an aggregating one IAggregatingTypeDefinitionGenerator); each is
			// registered per request in the application scope.
			Guard.ThrowIf.Argument.IsNull(typesProvider);

			return typesProvider.TypesWithAttribute<TypeDefinitionGeneratorAttribute>()
								.ThrowIfNotAssignableTo<ITypeDefinitionGenerator>()
								.Concat(typesProvider.TypesWithAttribute<AggregatingTypeDefinitionGeneratorAttribute>()
											.ThrowIfNotAssignableTo<IAggregatingTypeDefinitionGenerator>())
								.Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
								.ToList();
		}
	}
}
