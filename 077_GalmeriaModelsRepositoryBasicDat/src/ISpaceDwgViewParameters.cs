using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// View parameters for setting up dwg projection to the building plan
    /// </summary>
    [PredefinedFamily("{6DD4B813-0EE2-4EA0-BBAC-DFB46A9BE55D}", "SpaceDwgViewParameters")]
    [FacadeComparer(typeof(SpaceDwgViewParametersEqualityComparer))]
    public interface ISpaceDwgViewParameters: IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Indication that projection is hidden if crossed with plane
        /// </summary>
        [FamilyProperty("ShowProjection", "ShowProjection", "ViewParameters", editMode: PropertyEditMode.None)]
        Boolean ShowProjection { get; }

        /// <summary>
        /// Circle Storey radius
        /// </summary>
        [FamilyProperty("CircleStoreyRadius", "LevelCircleRadius", "ViewParameters")]
        Length CircleLevelRadius { get; }

        /// <summary>
        /// Label Level Height
        /// </summary>
        [FamilyProperty("LabelStoreyHeight", "LevelLabelHeight", "ViewParameters")]
        Length LabelLevelHeight { get; }

        /// <summary>
        /// Leader Arrow Length
        /// </summary>
        [FamilyProperty("LeaderArrowLength", "LeaderArrowLength", "LeaderParameters")]
        Length LeaderArrowLength { get; }

        ///<summary>
        /// Leader Extension Line Element Length
        /// </summary>
        [FamilyProperty("LeaderExtensionLineElementLength", "LeaderExtensionLineElementLength", "LeaderParameters")]
        Length LeaderExtensionLineElementLength { get; }

        /// <summary>
        /// Element Highlighting Mode
        /// </summary>
        [FamilyProperty("ElementHighlightingMode", "ElementHighlightingMode", "Highlighting")]
        ElementHighlightingMode ElementHighlightingMode { get; }
    }
}
