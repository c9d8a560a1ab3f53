/*
 * Checks graphic symbol placement: the scaling calculator that fits a symbol's box into a target
 * box or scales by a number, the provider that derives a box and a centre frame from two
 * connection points, and the provider that turns a product instance's frame upright depending on
 * the camera. The shared calculator also feeds the connection point provider.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelRepository.CommonFamilyHelpers;
using Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Platform.Tests.Geometry;

public class GraphicSymbolTransformationTests
{
    private static Meter M(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static double V(Meter value) => ValueObjectsAccess.Meter.ValueInMeter(value);

    /// <summary>
    /// Z defaults to 0, so points given two arguments lie in the XY plane used by most checks.
    /// </summary>
    private static Position3D P(double x, double y, double z = 0) => new(M(x), M(y), M(z));

    private static Length L(double value) => Length.CreateOrThrow(M(value));

    /// <summary>
    /// One static instance serves every test here and is handed on to the connection point provider
    /// below.
    /// </summary>
    private static readonly ConcurrentGraphicSymbolScalingMatrixCalculator Calculator = new(new ConcurrentConnectionPointProjectionCalculator());

    [Fact]
    public void SymbolIsScaledIntoTheNestedBox()
    {
        var symbol = BoundingBox3D.Create(P(0, 0), P(1, 1));
        var nested = BoundingBox3D.Create(P(10, 10), P(12, 14));

        var matrix = Calculator.Calculate(symbol, nested);

        // Corners 0 → 10 and 1 → 12 mean a stretch of 2 and a shift of 10 along X; 0 → 10 and 1 →
        // 14 mean a stretch of 4 and a shift of 10 along Y.
        Assert.True((P(0, 0) * (TransformationMatrixStruct)matrix).Equals(P(10, 10), Meter.Epsilon));
        Assert.True((P(1, 1) * (TransformationMatrixStruct)matrix).Equals(P(12, 14), Meter.Epsilon));
        // The number overload is given 2, and (1, 1, 0) is expected at (2, 2, 0).
        Assert.True((P(1, 1, 0) * Calculator.Calculate(2d)).Equals(P(2, 2), Meter.Epsilon));
    }

    [Fact]
    public void SymbolFitsBetweenTwoConnectionPoints()
    {
        // Two faces of a straight 0.3 × 0.5 rectangular piece, 2 m apart along X, looking away from each other.
        var first = new TransformationMatrix(P(0, 0), Vector3.ZAxis, Vector3.YAxis, -Vector3.XAxis);
        var second = new TransformationMatrix(P(2, 0), Vector3.ZAxis, -Vector3.YAxis, Vector3.XAxis);
        // Both entries below share this profile, built on the first frame; they differ only in the
        // frame passed beside it.
        var profile = new ConnectionPointParameters(first, PipeProfileType.Rect, L(0.5), L(0.3), 0);

        var provider = new ConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider(Calculator);
        Assert.True(provider.TryGetConnectionPointsCenterTransformation(
            new[] { new ConnectionPointWithPosition(profile, first), new ConnectionPointWithPosition(profile, second) },
            out var box, out var center));

        // The box length is the 2 m gap between the points, and its centre frame sits halfway, at
        // (1, 0), with X pointing from the first point to the second.
        Assert.Equal(2, V(box.XSize().Meter), 9);
        // The profile's height runs along its X axis, which is the box's Y here.
        Assert.Equal(0.3, V(box.YSize().Meter), 9);
        Assert.True(center.Translation.Equals(P(1, 0), Meter.Epsilon));
        Assert.True(center.XAxis().IsCodirectional(Vector3.XAxis));

        // Coincident points, or any count but two, give nothing.
        Assert.False(provider.TryGetConnectionPointsCenterTransformation(
            new[] { new ConnectionPointWithPosition(profile, first), new ConnectionPointWithPosition(profile, first) }, out _, out _));
        Assert.False(provider.TryGetConnectionPointsCenterTransformation(new[] { new ConnectionPointWithPosition(profile, first) }, out _, out _));
    }

    [Fact]
    public void SymbolTurnsUpOnlyInAxisViews()
    {
        var provider = new ConcurrentProductInstanceWithGraphicSymbolTransformationProvider();
        var tilted = TransformationMatrixStruct.Identity.RotateCoordinateSystem(Vector3.XAxis, Angle.QuarterPi).WithTranslation(P(1, 2, 3));

        // The identity camera serves as the top view: the frame tilted 45° about X gets its Z
        // pointing up again and keeps its origin at (1, 2, 3).
        var inTopView = provider.GetProductInstanceWithGraphicSymbolTransformation(tilted, TransformationMatrixStruct.Identity);
        Assert.True(inTopView.ZAxis().IsCodirectional(Vector3.ZAxis));
        Assert.True(inTopView.Translation.Equals(P(1, 2, 3), Meter.Epsilon));

        var obliqueView = TransformationMatrixStruct.Identity.RotateCoordinateSystem(new Vector3(1, 1, 0).Normalize(), Angle.QuarterPi);
        // A camera turned about the XY diagonal is not an axis view, so the tilted frame comes
        // back unchanged.
        Assert.Equal(tilted, provider.GetProductInstanceWithGraphicSymbolTransformation(tilted, obliqueView));
    }
}
