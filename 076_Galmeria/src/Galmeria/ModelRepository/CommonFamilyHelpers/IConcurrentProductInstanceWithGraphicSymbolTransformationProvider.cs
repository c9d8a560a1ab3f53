/*
 * Produces a struct transformation from an initial product instance transformation and a view
 * projection transformation.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers;

using Galmeria.Common.ValueObjects.Common;

public interface IConcurrentProductInstanceWithGraphicSymbolTransformationProvider
{
	public TransformationMatrixStruct GetProductInstanceWithGraphicSymbolTransformation(
		TransformationMatrixStruct initialProductInstanceTransformation,
		TransformationMatrixStruct viewProjectionTransformation);
}
