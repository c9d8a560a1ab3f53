/*
 * Drops registrations whose component requires a fixture that is not active. A component's
 * required fixtures are the type arguments of each IRequire<T> it implements.
 */
using System.Collections;
using Galmeria.Container;
using Galmeria.Extensions;

namespace Galmeria.Core.Container.Implementation
{
    internal static class RegistrationFilter
    {
        /// <summary>
        /// Keeps the registrations whose component requires (IRequire&lt;&gt;) only active fixtures.
        /// </summary>
        internal static IReadOnlyList<IRegistration<TLifetimeTag>> Filter<TLifetimeTag>(IReadOnlyList<Type> activeFixtures,
            IReadOnlyList<IRegistration<TLifetimeTag>> registrations) where TLifetimeTag : ILifetimeTag
        {
            Guard.ThrowIf.Argument.IsNull(activeFixtures, nameof(activeFixtures));
            Guard.ThrowIf.Argument.IsNull(registrations, nameof(registrations));

            // A component with no IRequire<> interface always passes, since All is true on an
            // empty sequence. One requiring A and B needs both to be active. The input order is
            // kept.
            return registrations.Where(r => GetRequireFixtures(r.ComponentType).All(activeFixtures.Contains)).ToList();
        }

        private static IEnumerable<Type> GetRequireFixtures(Type type)
        {
            return type.GetInterfaces()
                .Where(i => i.IsEqualsToOpenGeneric(typeof(IRequire<>)))
                .Select(f => f.GetGenericArguments().Single());
        }
    }
}
