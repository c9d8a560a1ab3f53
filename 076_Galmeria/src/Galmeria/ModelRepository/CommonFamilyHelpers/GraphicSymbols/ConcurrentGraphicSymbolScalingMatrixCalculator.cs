/*
 * A partial scaling matrix calculator built around an injected connection point projection
 * calculator, which is stored once in the constructor. Two private helpers support the scaling.
 * One measures how far a connection point projects toward another point; the other turns a pair of
 * box dimensions into a scale factor. The explicit TryMatchConnectionPoints implementation routes
 * interface calls to the class's own method of that name.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using ModelsRepository.BasicData;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed partial class ConcurrentGraphicSymbolScalingMatrixCalculator : IConcurrentGraphicSymbolScalingMatrixCalculator
{
    private readonly IConcurrentConnectionPointProjectionCalculator _projectionCalculator;

    public ConcurrentGraphicSymbolScalingMatrixCalculator(IConcurrentConnectionPointProjectionCalculator projectionCalculator)
    {
        Guard.ThrowIf.Argument.IsNull(projectionCalculator);
        this._projectionCalculator = projectionCalculator;
    }

    /// <summary>
    /// Derives an angle from zeroInclineDirection, the transformation's X axis and the unit
    /// direction to the other point, then returns the projection calculator's length at that angle.
    /// </summary>
    private Length GetProjectionLength(
        Vector3 zeroInclineDirection,
        TransformationMatrix transformation,
        Vector3 normalizedDirectionToOtherPoint,
        in ConnectionPointParameters connectionPointParameters)
    {
        var xAxis = transformation.XAxis();
        var projectionAngle = zeroInclineDirection.AngleTo(in xAxis, in normalizedDirectionToOtherPoint);
        return this._projectionCalculator.GetProjectionLengthAtAngle(in connectionPointParameters, projectionAngle);
    }

    private static double CountDimensionScaling(Distance nestedBoundBoxDimension, Distance graphicSymbolBoundBoxDimension)
    {
        // A symbol dimension within Meter.Epsilon of zero gives a factor of 1, which leaves that
        // axis unscaled and avoids dividing by zero. Otherwise the factor is nested over symbol,
        // so 2 m over 0.5 m gives 4.
        if (graphicSymbolBoundBoxDimension.Meter.Equals(Meter.Zero, Meter.Epsilon))
        {
            return 1d;
        }

        return (double)(nestedBoundBoxDimension / graphicSymbolBoundBoxDimension);
    }

    bool IConcurrentGraphicSymbolScalingMatrixCalculator.TryMatchConnectionPoints(
        TransformationMatrix position1,
        TransformationMatrix position2,
        in ConnectionPointParameters connectionPoint1,
        in ConnectionPointParameters connectionPoint2,
        out BoundingBox3D targetBoundingBox,
        out TransformationMatrix transformationMatrixOfUnitSquare)
    {
        return this.TryMatchConnectionPoints(
            position1,
            position2,
            in connectionPoint1,
            in connectionPoint2,
            out targetBoundingBox,
            out transformationMatrixOfUnitSquare);
    }
}
