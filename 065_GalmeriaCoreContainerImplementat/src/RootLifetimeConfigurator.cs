/*
 * Fills a root lifetime builder with the registrations the application needs. Configure gathers
 * them, hands them to the builder, and switches on logging interception when asked. Aggregation
 * computes the active fixtures first, then collects named-lifetime and isolated-lifetime
 * registrations from the custom registrators and filters each set against those fixtures. Two
 * helpers, whose calls exist only in DEBUG builds, run discovered assembly validators and
 * registration validators.
 */
using System.Diagnostics;
using System.Reflection;
using Galmeria.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.Implementation.RegistrationValidation;
using Galmeria.Core.Container.RegistrationValidation;
using Galmeria.Common.Logging;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The configurator of mandatory root lifetime.
    /// </summary>
    public sealed class RootLifetimeConfigurator
    {
        public RootLifetimeConfigurator(ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
        }

        public void Configure(IGalmeriaTypesProvider typesProvider, IRootLifetimeBuilder rootLifetimeBuilder, RootLifetimeConfigurationParameters parameters)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));
            Guard.ThrowIf.Argument.IsNull(rootLifetimeBuilder, nameof(rootLifetimeBuilder));
            Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

            try
            {
                var registrations = AggregateRegistrations(typesProvider, parameters);

                rootLifetimeBuilder.WithRegistrations(registrations);

                if (parameters.EnableLoggingIntercepting)
                {
                    rootLifetimeBuilder.WithLoggingInterception(parameters.AssemblyInterceptionExceptions);
                }
            }

            catch (ReflectionTypeLoadException ex)
            {
                // A ReflectionTypeLoadException raised during aggregation or configuration is
                // logged as fatal with the exception as a structured property. It is then rethrown
                // with its original stack trace.
                _logger.Fatal("Unrecoverable error during loading assemblies {@Exception}", ex);
                throw;
            }
        }

        private static IReadOnlyList<IRegistration> AggregateRegistrations(IGalmeriaTypesProvider typesProvider,
            RootLifetimeConfigurationParameters parameters)
        {
            var registrations = new List<IRegistration>();
            // Caller-supplied registrations come first, then named-lifetime ones, then
            // isolated-lifetime ones. These first ones are not passed through RegistrationFilter,
            // so they stay even when their components require inactive fixtures.
            registrations.AddRange(parameters.AdditionalRegistrations);

            // The active fixtures are computed once and shared by both filters below.
            var activeFixtures = ActiveFixtureCollector.Collect(typesProvider);

            // Collecting for INamedLifetimeTag runs each custom registrator whose tag is
            // assignable to it, such as the named scope, per-request and resolve-reactor
            // registrators.
            var namedLifetimeRegistrations = CustomRegistratorCollector.Collect<INamedLifetimeTag>(typesProvider);
            namedLifetimeRegistrations = RegistrationFilter.Filter(activeFixtures, namedLifetimeRegistrations);
            registrations.AddRange(namedLifetimeRegistrations);

            var isolatedLifetimeRegistrations = CustomRegistratorCollector.Collect<IIsolatedLifetimeTag>(typesProvider);
            isolatedLifetimeRegistrations = RegistrationFilter.Filter(activeFixtures, isolatedLifetimeRegistrations);
            registrations.AddRange(isolatedLifetimeRegistrations);

            return registrations;
        }

        [Conditional("DEBUG")]
        private static void ValidateAssemblies(IGalmeriaTypesProvider typesProvider)
        {
            // Each type marked AssemblyValidatorAttribute must be assignable to
            // IAssemblyValidator. It is created through its parameterless constructor and checks
            // the same assembly snapshot.
            foreach (IAssemblyValidator assemblyValidator in typesProvider
                .TypesWithAttribute<AssemblyValidatorAttribute>()
                .ThrowIfNotAssignableTo<IAssemblyValidator>()
                .Select(Activator.CreateInstance))
            {
                assemblyValidator.Validate(typesProvider.Assemblies);
            }
        }

        [Conditional("DEBUG")]
        private static void ValidateRegistration<TLifetimeTag>(IGalmeriaTypesProvider typesProvider, IReadOnlyList<IRegistration> registrations)
            where TLifetimeTag : ILifetimeTag
        {
            IRegistrationMap map;

            // Validators are chosen by attribute and by implementing
            // IRegistrationValidator<TLifetimeTag>. The query is lazy, so they are instantiated
            // only as the loop walks it, after the map is built.
            var validators = typesProvider.Types
                .Where(t => t.GetCustomAttribute<RegistrationValidatorAttribute>() is not null &&
                            typeof(IRegistrationValidator<TLifetimeTag>).IsAssignableFrom(t))
                .Select(Activator.CreateInstance)
                .Cast<IRegistrationValidator<TLifetimeTag>>();

            map = GetRegistrationMap(registrations);

            foreach (IRegistrationValidator<TLifetimeTag> validator in validators)
            {
                validator.Validate(map);
            }
        }

        /// <summary>
        /// Each registration registers itself into a RegistrationMapAnalyzer, which then provides
        /// the map that the validators inspect.
        /// </summary>
        private static IRegistrationMap GetRegistrationMap(IReadOnlyList<IRegistration> registrations)
        {
            var analyzer = new RegistrationMapAnalyzer();
            foreach (IRegistration registration in registrations)
            {
                registration.Register(analyzer);
            }
            return analyzer.Provide();
        }

        private readonly ILogger _logger;
    }
}
