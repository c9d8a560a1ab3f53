/*
 * Registers each type marked with CustomFunctionAttribute as a per-request component of the
 * application lifetime scope, passing the types through ThrowIfNotAssignableTo<ICustomFunction>
 * first. A validator rejects any registered component that carries that attribute directly but is
 * not a public type.
 */
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.RegistrationValidation;
using Galmeria.ExpressionEvaluator;
using Galmeria.Collections.Enumerators;
using Galmeria.Collections.WriteProtected.ReadOnly;

namespace Galmeria.ExpressionEvaluator.Implementation;

[CustomRegistrator]
internal sealed class CustomFunctionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
	public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
	{
		Guard.ThrowIf.Argument.IsNull(typesProvider);
		return typesProvider
			.TypesWithAttribute<CustomFunctionAttribute>()
			.ThrowIfNotAssignableTo<ICustomFunction>()
			.Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
			.ToList();
	}
}

[RegistrationValidator]
internal sealed class CustomFunctionValidator : IRegistrationValidator<ILifetimeTag>
{
	public void Validate(IRegistrationMap registrationMap)
	{
		Guard.ThrowIf.Argument.IsNull(registrationMap);
		foreach (var regInfo in registrationMap.RegistrationInfos)
		{
			var componentType = regInfo.ComponentType;
			// The attribute is looked up without inheritance, and Type.IsPublic is false for
			// nested types, even nested public ones, so those fail.
			if (
				componentType.GetCustomAttributes(typeof(CustomFunctionAttribute), false).Length == 0
				||
				componentType.IsPublic
			)
				continue;
			// The first offending type ends validation; later registrations are not checked.
			throw new InvalidOperationException($"Custom Function Class {componentType} should be public");
		}
	}
}
