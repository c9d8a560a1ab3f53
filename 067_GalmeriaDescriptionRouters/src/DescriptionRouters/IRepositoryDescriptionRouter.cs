/*
 * Root of the router chain: IRepositoryDescriptionRouterWithNoneData starts with None data,
 * ForProducts descends to product routers, and With attaches collections chosen through an
 * IRepositoryContentSelector. Unlike the lower routers, Do and OnDataStopSatisfying here take no
 * id.
 */
using Galmeria.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Galmeria.Functional;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.DescriptionRouters.DescriptionRouters;

public interface IRepositoryDescriptionRouterWithNoneData : IRepositoryDescriptionRouter<None>
{
    /// <summary>
    /// Both type arguments must be given explicitly, since there are no parameters to infer them
    /// from; the constraint ties the provider to the router type it returns.
    /// </summary>
    TDescriptionRouter From<TRouterProvider, TDescriptionRouter>()
        where TRouterProvider : IRouterProvider<TDescriptionRouter>;
}

public interface IRepositoryDescriptionRouter<TData>
{
    IRepositoryDescriptionRouter<(IReadOnlyCollection<TAdditionalData>, TData)> With<TAdditionalData>(
        Func<IRepositoryContentSelector, IProductContentSelector<TAdditionalData>> selector);
    
    IProductDescriptionRouter<(TData, TProductData)> ForProducts<TProductData>()
        where TProductData : class, IProductDescription;
    
    IRepositoryDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    IRepositoryDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    IRepositoryDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    IRepositoryDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);
    
    void Do(Action<TData> action);

    void OnDataStopSatisfying(Action action);
}
