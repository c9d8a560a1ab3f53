namespace Galmeria.DescriptionRouters.DescriptionRouters;

/// <summary>
/// Maps the root router to a custom router type; the out variance allows a provider of a derived
/// router where a base router is expected.
/// </summary>
public interface IRouterProvider<out TDescriptionRouter> : IRouterProvider
{
    TDescriptionRouter Provide(IRepositoryDescriptionRouterWithNoneData router);
}
