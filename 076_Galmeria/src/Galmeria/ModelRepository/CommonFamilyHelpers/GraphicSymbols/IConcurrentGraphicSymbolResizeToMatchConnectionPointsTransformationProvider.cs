/*
 * Tries to derive a target bounding box and a center transformation from connection points with
 * global positions; MaybeNullWhen(false) marks the matrix as possibly null on false.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Common.ValueObjects.Common;

public interface IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider
{
	bool TryGetConnectionPointsCenterTransformation(
		IReadOnlyList<ConnectionPointWithPosition> productInstanceConnectionPoints,
		out BoundingBox3D targetBoundingBox,
		[MaybeNullWhen(false)]
		out TransformationMatrix transformationMatrixOfCenter);
}
