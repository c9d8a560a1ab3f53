/*
 * Turns a list of placed connection points into a bounding box and a transformation for the
 * symbol's center. It does this by handing the two points to an injected scaling-matrix
 * calculator, which does all the matching. Only a list of exactly two points is passed on.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider : IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider {
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

    public ConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider(IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator) {
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        _scalingMatrixCalculator = scalingMatrixCalculator;
    }
    public bool TryGetConnectionPointsCenterTransformation(IReadOnlyList<ConnectionPointWithPosition> connectionPoints, out Galmeria.Common.ValueObjects.Common.BoundingBox3D boundingBox3D,
        [MaybeNullWhen(false)] out TransformationMatrix transformationMatrixOfCenter) {
        Guard.ThrowIf.Argument.IsNull(connectionPoints);
        // Outputs are set first, so the false return below leaves them null and default.
        transformationMatrixOfCenter = null;
        boundingBox3D = default;
        // Lists of one, three or more points are not matched and yield false rather than an
        // exception.
        if (connectionPoints.Count != 2) {
            return false;
        }
        // The first and second list entries are passed in order, both positions before both
        // connection points.
        return _scalingMatrixCalculator.TryMatchConnectionPoints(connectionPoints[0].GlobalPosition, connectionPoints[1].GlobalPosition, connectionPoints[0].ConnectionPoint,
            connectionPoints[1].ConnectionPoint, out boundingBox3D, out transformationMatrixOfCenter);
    }

}
