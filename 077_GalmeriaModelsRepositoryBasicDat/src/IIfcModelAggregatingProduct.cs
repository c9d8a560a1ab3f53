/*
 * Declares the immutable IFCModelAggregatingProduct family, which holds one flag that controls
 * merging of anonymous instances.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{0DFC7399-0415-4E12-8C63-04CD1ABD1556}", "IFCModelAggregatingProduct")]
[FamilyWithLimitedAccess(FamilyAccessibility.Immutable)]
[FacadeComparer(typeof(IfcModelAggregatingProductEqualityComparer))]
public interface IIfcModelAggregatingProduct : ISingleFamilyFacade
{
    /// <summary>
    /// EditMode ImportOnly together with LockState.Required, in the ImportedComponentProperties
    /// group.
    /// </summary>
    [FamilyProperty(nameof(MergeAnonymousInstances), ParameterName = "MergeAnonymousInstances", GroupName = "ImportedComponentProperties", EditMode = PropertyEditMode.ImportOnly, LockState = LockState.Required)]
    bool MergeAnonymousInstances { get; }
}
