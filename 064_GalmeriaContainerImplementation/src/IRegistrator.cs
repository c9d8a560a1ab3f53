using System;
using System.Collections.Generic;

namespace Galmeria.Container.Implementation
{
    /// <summary>
    /// Registers a lifetime's registrations into the Autofac builder of its scope.
    /// </summary>
    internal interface IRegistrator
    {
        void Register(RegistrationBuilderFactory builderFactory, IReadOnlyList<IRegistration> registrations);
    }

    /// <summary>
    /// Gives the registrations that belong to a lifetime tag.
    /// </summary>
    internal interface IRegistrationsProvider
    {
        IReadOnlyList<IRegistration> GetRegistrations<TLifetimeTag>() where TLifetimeTag : ILifetimeTag;
    }

    /// <summary>
    /// Keeps the lifetime that owns a component current while it is activated; disposing ends that.
    /// </summary>
    internal interface ILifetimeCorrector : IDisposable
    {
    }
}
