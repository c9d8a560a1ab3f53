/*
 * Selectors used inside router With callbacks: the non-generic one turns a description type into
 * an item selector, and the generic one chains Where and Select calls, each returning the same
 * interface.
 */
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Galmeria.DescriptionRouters.DescriptionRouters.ContentSelectors;

public interface IProductContentSelector
{
    IProductItemContentSelector<TInstanceDescription> SelectInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;
    
    IProductItemContentSelector<TInstanceDescription> SelectTopInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription;

    IProductItemContentSelector<TViewDescription> SelectViews<TViewDescription>()
        where TViewDescription : class, IViewDescription;
}

/// <summary>
/// Returned by IRepositoryContentSelector.SelectProducts; out TData lets a selector of derived data
/// stand in for one of base data.
/// </summary>
public interface IProductContentSelector<out TData>
{
    IProductContentSelector<TData> Where(Func<TData, bool> predicate);

    IProductContentSelector<TData> WhereLightWeight(Func<TData, bool> predicate);

    IProductContentSelector<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    IProductContentSelector<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);
}
