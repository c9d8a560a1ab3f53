/*
 * Chainable item query: Where and Select each return this interface, and out TData lets an item
 * selector of derived data pass where one of base data is expected.
 */
namespace Galmeria.DescriptionRouters.DescriptionRouters.ContentSelectors;

public interface IProductItemContentSelector<out TData>
{
    IProductItemContentSelector<TData> Where(Func<TData, bool> predicate);

    IProductItemContentSelector<TData> WhereLightweight(Func<TData, bool> predicate);

    IProductItemContentSelector<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector);

    IProductItemContentSelector<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector);
}
