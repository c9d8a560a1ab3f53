/*
 * Declares three operations. One builds a matrix from two bounding boxes, one builds a struct
 * matrix from dwgScale, and a try-method matches two positioned connection points to a bounding
 * box and a unit-square matrix, which may be null on false.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System.Diagnostics.CodeAnalysis;
using ModelsRepository.BasicData;
using Galmeria.Common.ValueObjects.Common;

public interface IConcurrentGraphicSymbolScalingMatrixCalculator
{
	TransformationMatrix Calculate(
		BoundingBox3D graphicSymbolBoundBox,
		BoundingBox3D nestedBoundBox);

	TransformationMatrixStruct Calculate(
		double dwgScale);

	bool TryMatchConnectionPoints(
		TransformationMatrix position1,
		TransformationMatrix position2,
		in ConnectionPointParameters connectionPoint1,
		in ConnectionPointParameters connectionPoint2,
		out BoundingBox3D targetBoundingBox,
		[MaybeNullWhen(false)]
		out TransformationMatrix transformationMatrixOfUnitSquare);
}
