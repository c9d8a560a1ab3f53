/*
 * Router over view descriptions, reached from IProductDescriptionRouter.ForViews. It can descend
 * only to family facades via ForFamilies, and its ids are RepositoryObjectId.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.DescriptionRouters.DescriptionRouters;

public interface IViewDescriptionRouter<TData>
{
    IFamilyDescriptionRouter<(TData, TFacade)> ForFamilies<TFacade>()
        where TFacade : class, IFamilyFacadeBase;
    
    IViewDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    IViewDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    IViewDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    IViewDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Filters by repository object id; the notifier's PredicateChanged carries RepositoryObjectId
    /// values, the same id type the product routers use.
    /// </summary>
    IViewDescriptionRouter<TData> Where(Func<RepositoryObjectId, bool> predicate,
        IDescriptionNotifier<RepositoryObjectId> notifier);
    
    void Do(Action<TData> action);

    void Do(Action<RepositoryObjectId, TData> action);

    void OnDataStopSatisfying(Action<RepositoryObjectId> action);
}
