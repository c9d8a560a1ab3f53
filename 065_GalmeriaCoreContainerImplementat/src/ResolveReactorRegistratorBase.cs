/*
 * Turns each provided type marked ResolveReactorAttribute whose lifetime tag is assignable to
 * TLifetimeTag into a SingletonRegistration closed over that tag. A type whose tag belongs to
 * another family is skipped and left to that family's registrator.
 */
using System.Reflection;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container.Attributes;

namespace Galmeria.Core.Container.Implementation
{
    /// <summary>
    /// The base registrator of custom interfaces decorated with <see cref="ResolveReactorAttribute"/>.
    /// </summary>
    internal abstract class ResolveReactorRegistratorBase
    {
        protected IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations<TLifetimeTag>(IGalmeriaTypesProvider typesProvider)
            where TLifetimeTag : ILifetimeTag
        {
            Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

            var results = new List<IRegistration<TLifetimeTag>>();

            foreach (var type in typesProvider.Types)
            {
                var attribute = type.GetCustomAttribute<ResolveReactorAttribute>();

                if (attribute is not null)
                {
                    Type lifetimeTag = attribute.LifetimeTag;

                    if (typeof(TLifetimeTag).IsAssignableFrom(lifetimeTag))
                    {
                        // The flag is always false here, whatever the tag family, and generic
                        // types get no separate registration kind.
                        var registration = (IRegistration<TLifetimeTag>)Activator.CreateInstance(
                            typeof(SingletonRegistration<>).MakeGenericType(lifetimeTag),
                            type, false)!;

                        Guard.ThrowIf.Variable.IsNull(registration, nameof(registration));

                        results.Add(registration);
                    }
                }
            }
            return results;
        }
    }
}
