/*
 * Declares the SpaceFilter predefined family as a view-document filter whose region is a 3D
 * bounding box with a coordinate and orientation matrix.
 */
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

[PredefinedFamily("{C0198E55-6141-4e42-83DE-FBC8550582D8}", "SpaceFilter")]
[FacadeComparer(typeof(BoundingBoxSpaceFilterEqualityComparer))]
public interface IBoundingBoxSpaceFilter : IViewDocumentFilter, IMultipleFamilyFacade
{
    /// <summary>
    /// Both properties are LockState.Required. The matrix is stored under the parameter
    /// CoordinatesAndOrientation in the SpaceFilter group.
    /// </summary>
    [FamilyProperty(nameof(BoundingBox), "BoundingBox", "SpaceFilter", LockState = LockState.Required)]
    BoundingBox3D BoundingBox { get; }

    [FamilyProperty(nameof(Transformation), ParameterName = "CoordinatesAndOrientation", 
        GroupName = "SpaceFilter", LockState = LockState.Required)]
    TransformationMatrix Transformation { get;}
}
