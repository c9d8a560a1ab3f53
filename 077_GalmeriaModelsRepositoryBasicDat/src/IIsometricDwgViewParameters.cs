using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// View parameters for setting up dwg projection to plan in model 
    /// </summary>
    [PredefinedFamilyAttribute("{96DF03D6-4B10-4475-81ED-0AA64B8E45BA}", "IsometricDwgViewParameters")]
    [FacadeComparer(typeof(IsometricDwgViewParametersEqualityComparer))]
    public interface IIsometricDwgViewParameters: IViewDocumentFamily, ISingleFamilyFacade
    {
        /// <summary>
        /// Dwg projection transformation matrix
        /// </summary>
        [FamilyProperty("CameraDirection", "CameraDirection", "ViewParameters")]
        Galmeria.CommonValueObjects.ProjectionTransformationMatrix ProjectionTransformationMatrix { get; }

        /// <summary>
        /// Flag for hiding TraceInternals while generating dwg
        /// </summary>
        [FamilyProperty("HideTraceInternals", "HideTraceInternals", "ViewParameters")]
        bool HideTraceInternals { get; }
    }
}
