/*
 * Router over product instance data, reached from IProductDescriptionRouter.ForInstances with data
 * shaped as (TData, instance description). Most steps return another instance router whose data
 * type records the step: With puts the extra collection first, WithBaseProduct puts ProductId
 * first, and Aggregate puts its value second. Do returns void and so ends a chain; ids here are
 * ProductInstanceId.
 */
using Galmeria.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.DescriptionRouters.DescriptionRouters;

public interface IInstanceDescriptionRouter<TData>
{
    IInstanceDescriptionRouter<(IReadOnlyCollection<TAdditionalData>, TData)> With<TAdditionalData>(
        Func<IProductInstanceContentSelector, IProductItemContentSelector<TAdditionalData>> selector);
    
    IInstanceDescriptionRouter<(ProductId, TData)> WithBaseProduct();

    IFamilyDescriptionRouter<(TData, TFacade)> ForFamilies<TFacade>()
        where TFacade : class, IFamilyFacadeBase;

    /// <summary>
    /// idSelector extracts a ProductInstanceId from each data item; the resulting router no longer
    /// carries TData.
    /// </summary>
    IInstanceDescriptionRouter<SurfaceIncutPoints> SelectNotEmptySurfaceIncutPoints(
        Func<TData, ProductInstanceId> idSelector);

    IInstanceDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    IInstanceDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    IInstanceDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    IInstanceDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    IInstanceDescriptionRouter<TData> Where(Func<ProductInstanceId, bool> predicate,
        IDescriptionNotifier<ProductInstanceId> notifier);

    IInstanceDescriptionRouter<(TData, TAggregatedData)> Aggregate<TAggregatedData>(TAggregatedData initialValue,
        Func<TData, TAggregatedData, TAggregatedData> aggregatingFunc);

    /// <summary>
    /// Keeps TData unchanged; TFamily must be a class implementing both IPredefinedFamilyFacade and
    /// ISingleFamilyFacade, and action receives the data together with an IAttachable of that
    /// family.
    /// </summary>
    IInstanceDescriptionRouter<TData> Attach<TFamily>(
        Action<TData, IAttachable<TFamily>> action) where TFamily :
        class, IPredefinedFamilyFacade, ISingleFamilyFacade;
    
    void Do(Action<TData> action);

    void Do(Action<ProductInstanceId, TData> action);

    void OnDataStopSatisfying(Action<ProductInstanceId> action);
}
