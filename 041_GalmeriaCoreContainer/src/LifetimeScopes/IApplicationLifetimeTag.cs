using Galmeria.Container;

namespace Galmeria.Core.Container.LifetimeScopes
{
    /// <summary>
    /// The application lifetime: the root that the platform's start builds.
    /// </summary>
    public interface IApplicationLifetimeTag : INamedLifetimeTag
    {
    }
}
