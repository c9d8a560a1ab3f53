/*
 * Attribute that tags a class with a lifetime tag type; the constructor rejects null, and throws
 * InvalidOperationException for any type not assignable to ILifetimeTag, so only valid tag types
 * are stored.
 */
using Galmeria.Container;

using Guard;

namespace Galmeria.Core.Container.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class InstancePerRequestAttribute : Attribute
    {
        public Type LifetimeTag { get; }

        public InstancePerRequestAttribute(Type lifetimeTag)
        {
            Guard.ThrowIf.Argument.IsNull(lifetimeTag);
            
            // IsAssignableFrom is also true for ILifetimeTag itself and for interfaces extending
            // it.
            if (typeof(ILifetimeTag).IsAssignableFrom(lifetimeTag) is false)
                throw new InvalidOperationException($"Lifetime tag must be assignable from {typeof(ILifetimeTag)}");

            LifetimeTag = lifetimeTag;
        }
    }
}
