/*
 * Finds the fixtures that are switched on. Each provided type marked with FixtureActivateAttribute
 * is created and asked Activated(). When it answers true, the type argument of each IActivate<T>
 * it implements becomes an active fixture. RegistrationFilter later checks components against this
 * list.
 */
using System.Reflection;
using Galmeria.Core.Container.Attributes;
using Galmeria.Extensions;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// Collector of types which are intended for activation (an activation happens when root lifetime is built).
    /// </summary>
    internal static class ActiveFixtureCollector
    {
        internal static IReadOnlyList<Type> Collect(IGalmeriaTypesProvider typesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            List<Type> results = new List<Type>();

            foreach (var type in typesProvider.Types)
            {
                if (type.GetCustomAttribute<FixtureActivateAttribute>() is not null)
                {
                    // The type is created through its parameterless constructor. The cast throws
                    // if a marked type does not implement IActivate.
                    var registrator = (IActivate)Activator.CreateInstance(type);
                    Guard.ThrowIf.Variable.IsNull(registrator, nameof(registrator));

                    if (registrator.Activated())
                    {
                        // One activator can enable several fixtures: implementing IActivate<A> and
                        // IActivate<B> adds both A and B. Duplicates from different activators are
                        // kept.
                        var inputTypes = type.GetInterfaces()
                            .Where(i => i.IsEqualsToOpenGeneric(typeof(IActivate<>)))
                            .Select(i => i.GetGenericArguments().First());

                        results.AddRange(inputTypes);
                    }
                }
            }

            return results;
        }
    }
}
