using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Parameters for repeating along the axis facade
    /// </summary>
    [PredefinedFamilyAttribute("{F2F0C6CE-6109-483D-B970-6BF03191ABA3}", "RepeatAlongAxisParameters")]
    [FacadeComparer(typeof(RepeatAlongAxisParametersEqualityComparer))]
    public interface IRepeatAlongAxisParameters : IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        /// <summary>
        /// Start transformation matrix
        /// </summary>
        [FamilyProperty("Transformation", "CoordinatesAndOrientation", "RepeatAlongAxis", lockState: LockState.Computed)]
        TransformationMatrix Transformation { get; }

        /// <summary>
        /// Distance between elements
        /// </summary>
        [FamilyProperty("DistanceBetweenElements", "DistanceBetweenElements", "RepeatAlongAxis", lockState: LockState.Computed)]
        Length DistanceBetweenElements { get; }

        /// <summary>
        /// Minimum last distance between elements
        /// </summary>
        [FamilyProperty("MinimumLastSegmentLengthBetweenElements", "MinimumLastSegmentLengthBetweenElements", "RepeatAlongAxis", lockState: LockState.Computed)]
        Distance MinimumLastSegmentLengthBetweenElements { get; }
    }
}
