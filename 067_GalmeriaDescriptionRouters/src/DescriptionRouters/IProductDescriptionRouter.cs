/*
 * Router over product descriptions, reached from IRepositoryDescriptionRouter.ForProducts. Each
 * step returns a router whose data type records it: ForInstances, ForViews and ForFamilies pair
 * the current data with the new description or facade, and With puts the extra collection first.
 * Ids here are RepositoryObjectId.
 */
using Galmeria.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.DescriptionRouters.DescriptionRouters;

/// <summary>
/// The non-generic base of the product routers.
/// </summary>
public interface IProductDescriptionRouter
{
}

/// <summary>
/// Extends the empty non-generic base so that routers of every TData share one common type.
/// </summary>
public interface IProductDescriptionRouter<TData> : IProductDescriptionRouter
{
    IProductDescriptionRouter<(IReadOnlyCollection<TAdditionalData>, TData)> With<TAdditionalData>(
        Func<IProductContentSelector, IProductItemContentSelector<TAdditionalData>> selector);
    
    /// <summary>
    /// Example: from IProductDescriptionRouter&lt;(None, P)&gt;, ForInstances&lt;I&gt;() gives
    /// IInstanceDescriptionRouter&lt;((None, P), I)&gt;, so the tuples nest one level per step.
    /// </summary>
    IInstanceDescriptionRouter<(TData, TInstanceDescription)> ForInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;

    IViewDescriptionRouter<(TData, TViewDescription)> ForViews<TViewDescription>()
        where TViewDescription : class, IViewDescription;

    IFamilyDescriptionRouter<(TData, TFacade)> ForFamilies<TFacade>()
        where TFacade : class, IFamilyFacadeBase;

    IProductDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    IProductDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    IProductDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    IProductDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    IProductDescriptionRouter<TData> Where(Func<RepositoryObjectId, bool> predicate,
        IDescriptionNotifier<RepositoryObjectId> notifier);

    void Do(Action<TData> action);

    void Do(Action<RepositoryObjectId, TData> action);

    void OnDataStopSatisfying(Action<RepositoryObjectId> action);
}
