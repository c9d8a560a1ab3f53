namespace Galmeria.DescriptionRouters.DescriptionRouters;

/// <summary>
/// The non-generic base of every router provider.
/// </summary>
public interface IRouterProvider
{
}

/// <summary>
/// Maps the root router to a custom router type; the out variance allows a provider of a derived
/// router where a base router is expected.
/// </summary>
public interface IRouterProvider<out TDescriptionRouter> : IRouterProvider
{
    TDescriptionRouter Provide(IRepositoryDescriptionRouterWithNoneData router);
}
