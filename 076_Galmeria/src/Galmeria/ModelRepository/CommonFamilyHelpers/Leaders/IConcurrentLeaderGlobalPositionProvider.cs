namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

using ModelsRepository.BasicData;
using ModelsRepository.BasicData.Leaders;
using Galmeria.Common.ValueObjects.Common;

public interface IConcurrentLeaderGlobalPositionProvider
{
    /// <summary>
    /// This turns a leader's stored positions into global positions using the bound instance, world
    /// and camera transforms; the world transform moves only the points not bound to the instance.
    /// </summary>
    LeaderPositionParameters GetGlobalPositionsTransformingOnlyUnbound(
        ILeaderBase leader,
        in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation);

    /// <summary>
    /// As above, but the world transform moves the whole leader, the bound points too.
    /// </summary>
    LeaderPositionParameters GetGlobalPositionsTransformingWholeLeader(
        ILeaderBase leader,
        in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation);
}
