/*
 * Pairs a predicate over read-only instances with a DepthSearch flag; SelectProductInstances takes
 * it as its filter.
 */
namespace Galmeria.ModelsRepository.Products
{
    public interface IProductInstancesFilter
    {
        Predicate<IReadOnlyProductInstance> Predicate { get; }

        bool DepthSearch { get; }
    }
}
