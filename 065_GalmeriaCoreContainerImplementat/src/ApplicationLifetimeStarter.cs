using Galmeria.Common.Logging;
using Galmeria.Container;
using Galmeria.Container.Implementation;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The platform's start: builds the application lifetime from the Galmeria assemblies loaded now.
    /// </summary>
    public static class ApplicationLifetimeStarter
    {
        /// <summary>
        /// The logger is registered in the application lifetime (services and logging proxies take
        /// it), then the scanned registrations are configured and the root is built, which
        /// activates the application's singletons. Disposing the result ends the application.
        /// </summary>
        public static INestedLifetime Start(ILogger logger, RootLifetimeConfigurationParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            var rootLifetimeBuilder = new RootLifetimeBuilder<IApplicationLifetimeTag>()
                .WithRegistrations(new IRegistration[] { new InstanceRegistration<IApplicationLifetimeTag>(logger) });

            new RootLifetimeConfigurator(logger).Configure(new GalmeriaTypesProvider(), rootLifetimeBuilder, parameters);

            return rootLifetimeBuilder.Build();
        }
    }
}
