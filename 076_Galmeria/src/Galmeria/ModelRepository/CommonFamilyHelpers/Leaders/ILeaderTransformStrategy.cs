/*
 * An internal strategy contract, tied to one LeaderPositionBindingKind that it exposes as a
 * property. It computes global leader positions from the leader plus bound-instance, world and
 * camera transformations. It also converts global positions back into position properties without
 * a world transformation and, unlike the helper interface, takes no binding kind argument.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

using ModelsRepository.BasicData;
using ModelsRepository.BasicData.Leaders;
using ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.Common.ValueObjects.Common;

internal interface ILeaderTransformStrategy
{
    LeaderPositionBindingKind LeaderPositionBindingKind { get; }

    LeaderPositionParameters GetGlobalLeaderPositions(
        ILeaderBase leader,
        in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct worldTransformation,
        in TransformationMatrixStruct cameraTransformation);

    LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(
        in LeaderPositionParameters globalPositionParameters,
        in TransformationMatrixStruct boundInstanceTransformation,
        in TransformationMatrixStruct cameraTransformation);
}
