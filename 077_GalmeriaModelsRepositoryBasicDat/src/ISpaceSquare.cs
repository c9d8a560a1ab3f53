using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Square Grip Facade
    /// </summary>
    [PredefinedFamilyAttribute("{E1FEA4E6-81C8-486C-AFA1-481C6B077F3A}", "Square")]
    [FacadeComparer(typeof(SpaceSquareEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Private)]
    public interface ISpaceSquare: ISpaceDrawable, IMultipleFamilyFacade
    {
        /// <summary>
        /// Square side length
        /// </summary>
        [FamilyProperty("SideLength", "SideLength", "Square")]
        Length SideLength { get; }
    }
}
