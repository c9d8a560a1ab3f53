/*
 * Declares reads that take repository read access and a product instance id and return that
 * instance's transformation matrix, plus the family ids and instance field ids listed as its
 * transformation dependencies.
 */
namespace Galmeria.ModelsRepository.SpaceModel
{
    using global::Galmeria.ModelsRepository.Connection;
    using global::Galmeria.ModelsRepository.DataProvider;
    using global::Galmeria.Common.ValueObjects.Common;
    using global::System.Collections.Generic;

    /// <summary>
    /// Each member receives the read access as a parameter instead of holding it, so one
    /// implementation can serve callers with different accesses.
    /// </summary>
    public interface IConcurrentProductInstanceTransformationProvider
    {
        TransformationMatrix GetProductInstanceTransformation(
            IRepositoryReadAccess repositoryReadAccess,
            ProductInstanceId productInstanceId);

        List<FamilyId> GetProductInstanceTransformationDependenciesFamilyIds(
            IRepositoryReadAccess repositoryReadAccess,
            ProductInstanceId productInstanceId);

        List<InstanceFieldId> GetProductInstanceTransformationDependenciesInstanceFieldIds(
            IRepositoryReadAccess repositoryReadAccess,
            ProductInstanceId productInstanceId);
    }
}
