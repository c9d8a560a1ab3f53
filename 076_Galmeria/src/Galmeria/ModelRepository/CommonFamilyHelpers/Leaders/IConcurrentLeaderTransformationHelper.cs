/*
 * Extends the global position provider with a conversion from global leader positions into
 * LeaderFamilyPositionProperties. The binding kind is chosen per call, and only bound-instance and
 * camera transformations are used, with no world transformation.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;

using ModelsRepository.BasicData;
using ModelsRepository.BasicData.Leaders;
using ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.Common.ValueObjects.Common;

public interface IConcurrentLeaderTransformationHelper : IConcurrentLeaderGlobalPositionProvider
{
	LeaderFamilyPositionProperties ConvertGlobalLeaderPositionsToPositionsProperties(
		LeaderPositionBindingKind leaderPositionBindingKind,
		in LeaderPositionParameters globalPositionParameters,
		in TransformationMatrixStruct boundInstanceTransformation,
		in TransformationMatrixStruct cameraTransformation);
}
