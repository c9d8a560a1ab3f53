using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Standardizable graphical element in space
    /// </summary>
    public interface ISpaceDrawable : IDrawable
    {
        /// <summary>
        /// Graphical element position matrix in space
        /// </summary>
        [FamilyProperty("Transformation", "CoordinatesAndOrientation", "GraphicElement")]
        TransformationMatrix Transformation { get; }
    }
}
