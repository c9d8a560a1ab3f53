/*
 * Returns the length a connection point projects at a given angle, given its parameters by
 * readonly reference.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using ModelsRepository.BasicData;
using Galmeria.Common.ValueObjects.Common;

public interface IConcurrentConnectionPointProjectionCalculator
{
	Length GetProjectionLengthAtAngle(
		in ConnectionPointParameters pointParameters,
		Angle angle);
}
