using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Model in Space Facade
    /// </summary>
    [PredefinedFamily("{189D9F58-40B9-46A8-8221-317631FCFAFE}", "ModelGraphic")]
    [NecessarilyFamily]
    [FacadeComparer(typeof(SpaceGraphicModelEqualityComparer))]
    public interface ISpaceGraphicModel : IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        /// <summary>
        /// Model Transformation Matrix
        /// </summary>
        [FamilyProperty("Transformation", "CoordinatesAndOrientation", "ModelGraphic", lockState: LockState.Computed)]
        TransformationMatrix Transformation { get; } 
    }
}
