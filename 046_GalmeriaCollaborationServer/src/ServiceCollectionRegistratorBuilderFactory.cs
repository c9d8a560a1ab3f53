/*
 * Hands out a new ServiceCollectionRegistratorBuilder per registered type, all writing into one
 * shared IServiceCollection. Only plain type registration is handled, and generic,
 * custom-dependency and instance registrations raise NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Galmeria.Container;
using Microsoft.Extensions.DependencyInjection;
using Galmeria.Scaffolding;

namespace Galmeria.Collaboration.Server;

internal sealed class ServiceCollectionRegistratorBuilderFactory : IRegistrationBuilderFactory
{
	private readonly IServiceCollection _serviceCollection;

	public ServiceCollectionRegistratorBuilderFactory(IServiceCollection serviceCollection)
	{
		Guard.ThrowIf.Argument.IsNull(serviceCollection);

		_serviceCollection = serviceCollection;
	}
	
	public IRegistrationBuilder RegisterType(Type type)
	{
		Guard.ThrowIf.Argument.IsNull(type);

		// Each call returns a fresh builder, and nothing is added to the collection until that
		// builder's FinishRegistration runs.
		return new ServiceCollectionRegistratorBuilder(type, _serviceCollection);
	}

	/// <summary>
	/// Delegates to the Type overload, so the same null check and builder type apply.
	/// </summary>
	public IRegistrationBuilder RegisterType<TType>() => RegisterType(typeof(TType));

	public IRegistrationBuilder RegisterGenericType(Type type) => throw new NotSupportedException();

	public IRegistrationBuilder RegisterTypeWithCustomDependencies(Type type, IReadOnlyCollection<ICustomDependency> dependencies) => throw new NotSupportedException();

	public IRegistrationBuilder RegisterInstance(object instance) => throw new NotSupportedException();
}
