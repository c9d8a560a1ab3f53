/*
 * Translates the container's fluent registration calls into
 * Microsoft.Extensions.DependencyInjection descriptors. The flag methods only record choices and
 * return the same builder for chaining. FinishRegistration then adds the concrete type and
 * forwards its interfaces to it, returning an action to run against the built provider. Every
 * descriptor it adds is singleton when SingleInstance was called, otherwise transient.
 */
using System;
using System.Linq;
using Galmeria.Container;
using Galmeria.Core.Container;
using Microsoft.Extensions.DependencyInjection;
using Galmeria.Scaffolding;

namespace Galmeria.Collaboration.Server;

internal sealed class ServiceCollectionRegistratorBuilder : IRegistrationBuilder
{
	private readonly Type _type;
	private readonly IServiceCollection _serviceCollection;

	private bool _asImplementedInterfaces;
	private bool _singleInstance;
	private bool _autoActivate;
	private bool _asSelf;

	public ServiceCollectionRegistratorBuilder(Type type, IServiceCollection serviceCollection)
	{
		Guard.ThrowIf.Argument.IsNull(serviceCollection);
		Guard.ThrowIf.Argument.IsNull(type);

		_type = type;
		_serviceCollection = serviceCollection;
	}

	public IRegistrationBuilder AsImplementedInterfaces()
	{
		_asImplementedInterfaces = true;
		return this;
	}

	public IRegistrationBuilder AsSelf()
	{
		_asSelf = true;
		return this;
	}

	public IRegistrationBuilder SingleInstance()
	{
		_singleInstance = true;
		return this;
	}

	public IRegistrationBuilder AutoActivate()
	{
		_autoActivate = true;
		return this;
	}

	public IRegistrationBuilder ExternallyOwned() => throw new NotSupportedException();

	public IRegistrationBuilder AddResolveHandler(Type type) => throw new NotSupportedException();

	internal Action<IServiceProvider> FinishRegistration()
	{
		AddService(_type);

		if (_asImplementedInterfaces)
		{
			var interfaces = _type.GetInterfaces().Except(new[] { typeof(IDisposable) });
			Guard.ThrowIf.Variable.IsNull(interfaces);

			foreach (var @as in interfaces)
			{
				// Each interface resolves through the concrete type's registration, so with
				// SingleInstance all interfaces share the one concrete instance, while transient
				// gives a new object per resolve.
				AddService(@as, x => x.GetRequiredService(_type));
			}
		}

		if (_asSelf && !_serviceCollection.Any(d => d.ServiceType == _type))
		{
			AddService(_type, x => x.GetRequiredService(_type));
		}

		if (_autoActivate)
		{
			// The returned action resolves the type once from the final provider so it is
			// constructed at startup, and Startup runs these actions from Configure.
			return provider =>
			{
				Guard.ThrowIf.Argument.IsNull(provider);
				provider.GetService(_type);
			};
		}

		// A no-op is returned without AutoActivate, so callers can invoke every action the same
		// way.
		return _ => { };
	}

	private void AddService(Type serviceType)
	{
		if (_singleInstance)
		{
			_serviceCollection.AddSingleton(serviceType);
		}
		else
		{
			_serviceCollection.AddTransient(serviceType);
		}
	}

	private void AddService(Type serviceType, Func<IServiceProvider, object> creator)
	{
		if (_singleInstance)
		{
			_serviceCollection.AddSingleton(serviceType, creator);
		}
		else
		{
			_serviceCollection.AddTransient(serviceType, creator);
		}
	}
}
