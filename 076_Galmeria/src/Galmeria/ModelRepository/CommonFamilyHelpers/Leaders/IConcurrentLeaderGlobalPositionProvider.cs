namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

using ModelsRepository.BasicData;
using ModelsRepository.BasicData.Leaders;
using Galmeria.Common.ValueObjects.Common;

public interface IConcurrentLeaderGlobalPositionProvider
{
    /// <summary>
    /// This turns a leader's stored positions into global positions using the bound instance, world
    /// and camera transforms.
    /// </summary>
    LeaderPositionParameters GetGlobalPositions(
        ILeaderBase leader,
        in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation);
}
