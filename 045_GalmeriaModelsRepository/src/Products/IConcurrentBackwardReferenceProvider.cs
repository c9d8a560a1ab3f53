/*
 * Declares lookups that lead from a product or family back to the product instances, products,
 * views and contexts that refer to it. Most methods take an IRepositoryReadAccess and an
 * ObjectAccessStrategy. The strategy defaults to Any, except in GetAllContextsOfProduct, where the
 * caller must pass it. The two TryGet methods need neither argument; they report a miss by
 * returning false, and their out value may then be null.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Products
{
    public interface IConcurrentBackwardReferenceProvider
    {
        IEnumerable<IReadOnlyProductInstance> GetTopLevelBackwardReferences(IReadOnlyProduct product, IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any);

        IReadOnlyCollection<ProductInstanceId> GetInstanceIdsInAllContexts(IEnumerable<ProductInstanceId> productInstanceIds, IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any);

        IEnumerable<ProductInstanceId> GetTopLevelProductInstancesAffectedByFamily(FamilyId familyId, IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any);

        bool TryGetProductAffectedByFamily(IReadOnlyFamily family, [MaybeNullWhen(false)] out IReadOnlyProduct product);

        bool TryGetViewAffectedByFamily(IReadOnlyFamily family, [MaybeNullWhen(false)] out IReadOnlyProductView view);

        IEnumerable<InstanceContextId> GetAllContextsOfProduct(IReadOnlyProduct product, IRepositoryReadAccess access, ObjectAccessStrategy objectAccessStrategy);
    }
}
