/*
 * Class attribute carrying a lifetime tag type; only null is rejected, with no check against
 * ILifetimeTag.
 */
using Galmeria.Container;

using Guard;

namespace Galmeria.Core.Container.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ResolveReactorAttribute : Attribute
    {
        public Type LifetimeTag { get; }

        public ResolveReactorAttribute(Type lifetimeTag)
        {
            Guard.ThrowIf.Argument.IsNull(lifetimeTag);
            
            LifetimeTag = lifetimeTag;
        }
    }
}
