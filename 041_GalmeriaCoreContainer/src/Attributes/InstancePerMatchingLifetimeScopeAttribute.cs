using Galmeria.Container;

using Guard;

namespace Galmeria.Core.Container.Attributes
{
    /// <summary>
    ///     Presents an interface impelmentation as the one registered as instance per matching lifetime scope
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class InstancePerMatchingLifetimeScopeAttribute : Attribute
    {
        public Type LifetimeTag { get; }

        public InstancePerMatchingLifetimeScopeAttribute(Type lifetimeTag)
        {
            Guard.ThrowIf.Argument.IsNull(lifetimeTag);
            
            // Only the tag type is checked here. Anything not implementing ILifetimeTag throws
            // when the attribute is built, that is, when it is read by reflection.
            if (typeof(ILifetimeTag).IsAssignableFrom(lifetimeTag) is false)
                throw new InvalidOperationException($"Lifetime tag must be assignable from {typeof(ILifetimeTag)}");

            LifetimeTag = lifetimeTag;
        }
    }
}
