/*
 * Declares the read-only SystemSelection family, a view-document product filter that names one
 * current system.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{C7870361-7590-443C-BD71-E5323BA63E43}", "SystemSelection")]
[FamilyWithLimitedAccess(FamilyAccessibility.ReadOnly)]
[FacadeComparer(typeof(CurrentSystemSelectionEqualityComparer))]
public interface ICurrentSystemSelection : ISingleFamilyFacade, IViewDocumentFamily, IProductFilter
{
    /// <summary>
    /// The id refers to a Product object. It is stored as SystemProductId under the parameter
    /// CurrentSystem in the System group.
    /// </summary>
    [ReferencedObjectId(ReferencedObjectType.Product)]
    [FamilyProperty("SystemProductId", ParameterName = "CurrentSystem", GroupName = "System",
        LockState = LockState.Required)]
    RepositoryObjectId SystemId { get; }
}
