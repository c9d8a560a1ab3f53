using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Grip for 3D element editing
    /// </summary>
    [PredefinedFamily("{CA862B5C-CC13-48B8-9CB1-8FD9D0F88AD4}", "Grip")]
    [FacadeComparer(typeof(SpaceGripEqualityComparer))]
    public interface ISpaceGrip: ISpaceDrawable, IMultipleFamilyFacade
    {
        /// <summary>
        /// Grip Size
        /// </summary>
        [FamilyProperty("GripSize", "GripSize", "Grip")]
        Length GripSize { get; }
    }
}
