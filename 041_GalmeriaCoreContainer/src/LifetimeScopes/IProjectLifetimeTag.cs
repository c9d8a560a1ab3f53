using Galmeria.Container;

namespace Galmeria.Core.Container.LifetimeScopes
{
    /// <summary>
    /// The lifetime of one open project, nested in the application lifetime.
    /// </summary>
    public interface IProjectLifetimeTag : INamedLifetimeTag
    {
    }
}
