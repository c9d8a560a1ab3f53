/*
 * Router over family facades, reached through ForFamilies on instance, product and view routers.
 * It offers no further For step, so Select, Where and Do end chains here, and its ids are typed as
 * FamilyId.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.DescriptionRouters.DescriptionRouters;

public interface IFamilyDescriptionRouter<out TData>
{
    IFamilyDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);
    
    IFamilyDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);

    IFamilyDescriptionRouter<TData> Where(Func<TData, bool> predicate);

    IFamilyDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate);

    /// <summary>
    /// Filters by family id; the notifier's PredicateChanged carries FamilyId values.
    /// </summary>
    IFamilyDescriptionRouter<TData> Where(Func<FamilyId, bool> predicate,
        IDescriptionNotifier<FamilyId> notifier);
    
    void Do(Action<TData> action);

    void Do(Action<FamilyId, TData> action);

    void OnDataStopSatisfying(Action<FamilyId> action);
}
