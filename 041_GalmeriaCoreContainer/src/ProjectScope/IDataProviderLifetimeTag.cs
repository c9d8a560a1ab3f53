using Galmeria.Container;

namespace Galmeria.Core.Container.ProjectScope
{
    /// <summary>
    /// The isolated lifetime of a project's data provider.
    /// </summary>
    public interface IDataProviderLifetimeTag : IIsolatedLifetimeTag
    {
    }
}
