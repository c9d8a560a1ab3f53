namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System.Diagnostics.CodeAnalysis;
using ModelsRepository.BasicData;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

public sealed partial class ConcurrentGraphicSymbolScalingMatrixCalculator
{
    /// <summary>
    /// Scales each axis of the symbol's box to the nested box's size and moves the symbol's centre onto the nested
    /// box's centre.
    /// </summary>
    public TransformationMatrix Calculate(BoundingBox3D graphicSymbolBoundBox, BoundingBox3D nestedBoundBox)
    {
        var scaleX = CountDimensionScaling(nestedBoundBox.XSize(), graphicSymbolBoundBox.XSize());
        var scaleY = CountDimensionScaling(nestedBoundBox.YSize(), graphicSymbolBoundBox.YSize());
        var scaleZ = CountDimensionScaling(nestedBoundBox.ZSize(), graphicSymbolBoundBox.ZSize());

        var scaling = new TransformationMatrixStruct(Position3D.Zero, Vector3.XAxis * scaleX, Vector3.YAxis * scaleY, Vector3.ZAxis * scaleZ);
        var translation = Center(nestedBoundBox) + (Position3D.Zero - Center(graphicSymbolBoundBox) * scaling);

        return scaling.WithTranslation(translation);
    }

    /// <summary>
    /// The same scale along every axis.
    /// </summary>
    public TransformationMatrixStruct Calculate(double dwgScale)
    {
        return new TransformationMatrixStruct(Position3D.Zero, Vector3.XAxis * dwgScale, Vector3.YAxis * dwgScale, Vector3.ZAxis * dwgScale);
    }

    /// <summary>
    /// Fits a symbol between two connection points. The result frame has its origin midway between them, X along
    /// the line to the second point, Y across it (the first point's X axis, where a profile's height runs) and Z
    /// normal to the symbol's plane; the box, in that frame, spans the distance between the points along X and the
    /// larger of the two profiles as seen along the line on Y. Points that coincide, or a first point whose X axis
    /// runs along the line, give false.
    /// </summary>
    public bool TryMatchConnectionPoints(
        TransformationMatrix position1,
        TransformationMatrix position2,
        in ConnectionPointParameters connectionPoint1,
        in ConnectionPointParameters connectionPoint2,
        out BoundingBox3D targetBoundingBox,
        [MaybeNullWhen(false)] out TransformationMatrix transformationMatrixOfUnitSquare)
    {
        Guard.ThrowIf.Argument.IsNull(position1);
        Guard.ThrowIf.Argument.IsNull(position2);

        targetBoundingBox = default;
        transformationMatrixOfUnitSquare = null;

        var toOtherPoint = position2.Translation - position1.Translation;
        if (toOtherPoint.IsZero())
        {
            return false;
        }

        var direction = toOtherPoint.Normalize();
        var firstXAxis = position1.XAxis();
        var up = firstXAxis - direction * firstXAxis.DotProduct(direction);
        if (up.IsZero())
        {
            return false;
        }

        up = up.Normalize();
        var size1 = GetProjectionLength(up, position1, direction, in connectionPoint1);
        var size2 = GetProjectionLength(up, position2, direction, in connectionPoint2);
        var halfHeight = (size1.Meter > size2.Meter ? size1.Meter : size2.Meter) / 2;
        var halfLength = toOtherPoint.Length().Meter / 2;

        var max = new Position3D(halfLength, halfHeight, Meter.Zero);
        var min = new Position3D(-halfLength, -halfHeight, Meter.Zero);
        targetBoundingBox = new BoundingBox3D(in max, in min);

        var center = position1.Translation + toOtherPoint / 2;
        transformationMatrixOfUnitSquare = new TransformationMatrix(center, direction, up, direction.CrossProduct(up));
        return true;
    }

    private static Position3D Center(in BoundingBox3D box) => (box.Min + box.Max) / 2;
}
