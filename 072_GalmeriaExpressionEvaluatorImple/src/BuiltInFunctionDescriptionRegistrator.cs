/*
 * Registers every type that carries BuiltInFunctionDescriptionAttribute as a per-request
 * registration in the application lifetime scope. Each such type must be assignable to
 * IBuiltInFunction.
 */
using System.Collections.Generic;
using System.Linq;

using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ExpressionEvaluator.Implementation;

[CustomRegistrator]
internal sealed class BuiltInFunctionDescriptionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
	public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
	{
		Guard.ThrowIf.Argument.IsNull(typesProvider);

		// The assignability check runs over all the attributed types before any registration is
		// created.
		return typesProvider.TypesWithAttribute<BuiltInFunctionDescriptionAttribute>().ThrowIfNotAssignableTo<IBuiltInFunction>().Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type)).ToList();
	}
}
