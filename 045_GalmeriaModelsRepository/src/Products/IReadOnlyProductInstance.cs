/*
 * Declares the read-only side of a product instance: its id, the product it belongs to typed as
 * IReadOnlyProduct, and family accessors typed as ReadOnlyProductInstanceFamily. A family can be
 * looked up by facade id or by Type. IsPrototypeFor tests a relation to another instance id, as
 * the member of the same name on IProductInstance does.
 */
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IReadOnlyProductInstance : IReadOnlyProductInstanceComposition
    {
        ProductInstanceId Id { get; }

        new IEnumerable<ReadOnlyProductInstanceFamily> Families { get; }

        IReadOnlyProduct Product { get; }
    
        IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances);

        IEnumerable<ReadOnlyProductInstancePredefinedFamily<T>> GetPredefinedFamilies<T>()
                                                        where T : class, IPredefinedFamilyFacade;

        ReadOnlyProductInstancePredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
                                                        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

        new ReadOnlyProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

        IEnumerable<ReadOnlyProductInstanceFamily> GetFamilies(FamilyFacadeId facadeId);

        /// <summary>
        /// Overload that looks up a family by a Type instead of a facade id; the result is null
        /// when nothing matches.
        /// </summary>
        ReadOnlyProductInstanceFamily? FirstOrDefaultFamily(Type type);

        bool IsPrototypeFor(ProductInstanceId productInstanceId);
    }
}
