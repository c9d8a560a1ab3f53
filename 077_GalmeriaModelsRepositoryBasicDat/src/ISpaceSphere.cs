using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;

namespace Galmeria.ModelsRepository.BasicData
{ 
    /// <summary>
    /// Sphere Grip Facade
    /// </summary>
    [PredefinedFamilyAttribute("{6AD8FC1B-4441-49EF-80E3-088150B23677}", "Sphere")]
    [FacadeComparer(typeof(SpaceSphereEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Private)]
    public interface ISpaceSphere: ISpaceDrawable, IMultipleFamilyFacade
    {
        /// <summary>
        /// Sphere Radius
        /// </summary>
        [FamilyProperty("Radius", "Radius", "Sphere")]
        Length Radius { get; }
    }
}
