using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.CommonValueObjects;
using Galmeria.Mesh;

namespace Galmeria.ModelsRepository.BasicData
{ 
    /// <summary>
    /// Parametric graphic element
    /// </summary>
    [PredefinedFamily("{DBE9525E-2BE6-4B86-90FE-64C0E3D04C6F}", "ParametricGraphic")]
    [FacadeComparer(typeof(ParametricGraphicEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Internal)]
    [DisallowedCyclicDependenciesAtComponentLevelFamily]
    public interface IParametricGraphic: IGraphic
    {
        /// <summary>
        /// Store geometry
        /// </summary>
        [FamilyProperty("Data", "Data", "ParametricGraphic", PropertyEditMode.None)]
        byte[] Data { get; }

        /// <summary>
        /// Color
        /// </summary>
        [FamilyProperty("Color", "Color", "ParametricGraphic")]
        Galmeria.CommonValueObjects.Color Color { get; }

        /// <summary>
        /// Shape type in the form of mesh, CSG node or invalid
        /// </summary>
        [FamilyProperty("ParametricGraphicState", "ParametricGraphicState", "ParametricGraphic", PropertyEditMode.Readonly)]
        ParametricGraphicState ParametricGraphicState { get; }
    }
}
