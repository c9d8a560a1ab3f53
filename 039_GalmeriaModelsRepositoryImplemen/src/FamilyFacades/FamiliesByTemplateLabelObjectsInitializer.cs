/*
 * During common-data initialization, creates two root IConfiguration objects, each under a fixed
 * target id taken from FamiliesByTemplateIdsProvider.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class FamiliesByTemplateLabelObjectsInitializer : IRepositoryCommonDataInitializer
    {
        public void Initialize(IRepositoryConnectionDataAccess access)
        {
            Guard.ThrowIf.Argument.IsNull(access, nameof(access));

            // The view-template object is created first, then the leader-template object, each
            // through the connection data access.
            access.NewRootObjectWithTargetId<IConfiguration>(FamiliesByTemplateIdsProvider.FamilyByViewTemplateId);

            access.NewRootObjectWithTargetId<IConfiguration>(FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId);
        }
    }
}
