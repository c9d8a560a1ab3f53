using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Container;
using Galmeria.ExpressionEvaluator;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Platform.Tests.Container;

namespace Galmeria.Platform.Tests.Formulas;

/// <summary>
/// Formulas evaluated by 072's evaluator as the platform start joins it: 071's functions and converters come in by their
/// [CustomFunction] / [ValueTypeConverter] marks through 072's registrators, and 071's schemas by their lifetime attributes.
/// </summary>
[Collection("Platform start")]
public sealed class FormulaFunctionsTests
{
    private static INestedLifetime Start()
    {
        // The host loads the formula libraries before the start, as 051 names them for its types provider.
        _ = typeof(Galmeria.ExpressionEvaluator.CommonFunctions.AbsFunction).Assembly;
        _ = typeof(Galmeria.ExpressionEvaluator.Implementation.ICompiledExpression).Assembly;
        return ContainerTests.Start(new TestLogger());
    }

    private static object Evaluate(IConcurrentExpressionEvaluator evaluator, string formula, Type targetType, params (object Value, Type Type)[] parameters)
    {
        Assert.True(evaluator.TryEvaluate(formula, Context(parameters), targetType, out var result), formula);
        return result;
    }

    private static ExpressionEvaluationContext Context(params (object Value, Type Type)[] parameters)
    {
        var builder = new ExpressionParameters.Builder(parameters.Length);
        foreach (var (value, type) in parameters)
            builder.Add(value, type);
        return new ExpressionEvaluationContext(builder.MoveToExpressionParameters(), null);
    }

    private static Length Meters(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(value));

    private static Position3D Point(double x, double y, double z) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(z));

    [Fact]
    public async Task FormulasCallTheCommonFunctionsFromTheStartedRoot()
    {
        await using var root = Start();
        var evaluator = ContainerTests.Resolve<IConcurrentExpressionEvaluator>(root.CreateLifetime());

        // Arithmetic and rounding: midpoints round away from zero, Ceil and Floor to the next integers.
        Assert.Equal(3, Evaluate(evaluator, "Round(Abs({0}) * 2)", typeof(int), (-1.25, typeof(double))));
        Assert.Equal(-1, Evaluate(evaluator, "Ceil({0}) + Floor({0})", typeof(int), (-0.5, typeof(double))));

        // Units: millimeters are kept as meters, and ToFloat reads them in the unit asked for.
        Assert.Equal(1.75, (double)Evaluate(evaluator, "ToFloat(Meter(1.25), \"m\") + ToFloat(Millimeter(500), \"m\")", typeof(double)), 9);
        Assert.Equal(1250.0, (double)Evaluate(evaluator, "ToFloat(Meter(1.25), \"mm\")", typeof(double)), 9);

        // Geometry through 043: a 0.4 x 0.2 m rectangle goes round in 1.2 m, a 0.5 m circle in pi * 0.5 m.
        var perimeter = (Length)Evaluate(evaluator, "Perimeter({0}, {1}, {2})", typeof(Length),
            (PipeProfileType.Rect, typeof(PipeProfileType)), (Meters(0.4), typeof(Length)), (Meters(0.2), typeof(Length)));
        Assert.Equal(1.2, ValueObjectsAccess.Meter.ValueInMeter(perimeter.Meter), 9);
        perimeter = (Length)Evaluate(evaluator, "Perimeter({0}, {1}, {1})", typeof(Length),
            (PipeProfileType.Ellipse, typeof(PipeProfileType)), (Meters(0.5), typeof(Length)));
        Assert.Equal(Math.PI * 0.5, ValueObjectsAccess.Meter.ValueInMeter(perimeter.Meter), 9);

        // 1.5 m along a straight axis from (1, 2, 0) towards +Y.
        IReadOnlyList<Position3D> axis = [Point(1, 2, 0), Point(1, 6, 0)];
        var placement = (TransformationMatrix)Evaluate(evaluator, "PositionOnAxis({0}, {1}, Meter(1.5))", typeof(TransformationMatrix),
            (TraceSegmentInterpolation.Linear, typeof(TraceSegmentInterpolation)), (axis, typeof(IReadOnlyList<Position3D>)));
        Assert.Equal(Point(1, 3.5, 0), placement.Translation);

        // A connection point by its name; an unknown name gives the default width.
        var state = new ParametricGraphicState(new Dictionary<string, ConnectionPointInfo>
        {
            ["In"] = new(TransformationMatrix.Identity, PipeProfileType.Rect, Meters(0.3), Meters(0.15)),
        }, Area.Default);
        Assert.Equal(300.0, (double)Evaluate(evaluator, "ToFloat(GetConnectionPointWidth(\"In\", {0}), \"mm\")", typeof(double), (state, typeof(ParametricGraphicState))), 9);
        Assert.Equal(Length.Default, Evaluate(evaluator, "GetConnectionPointWidth(\"Out\", {0})", typeof(Length), (state, typeof(ParametricGraphicState))));

        // A list of lengths through the generated collection form of ToString.
        IReadOnlyList<Length> lengths = [Meters(1.5), Meters(0.25), Meters(2)];
        Assert.Equal("1500; 250; 2000", Evaluate(evaluator, "ToString({0}, \"; \", \"mm\")", typeof(string), (lengths, typeof(IReadOnlyList<Length>))));
    }

    [Fact]
    public async Task PointsMoveAlongTheUnitDirectionAndMeetHalfway()
    {
        await using var root = Start();
        var evaluator = ContainerTests.Resolve<IConcurrentExpressionEvaluator>(root.CreateLifetime());
        var context = Context((Point(1, 2, 3), typeof(Position3D)), (new Vector3(0, 3, 4), typeof(Vector3)), (Point(3, 6, -1), typeof(Position3D)));

        // The direction (0, 3, 4) is five long: moving 10 m along it goes 6 m along Y and 8 m along Z.
        Assert.True(evaluator.TryEvaluate("MovePointAlongLine({0}, {1}, Meter(10))", context, typeof(Position3D), out var moved));
        Assert.Equal(Point(1, 8, 11), moved);
        Assert.True(evaluator.TryEvaluate("MidPoint({0}, {2})", context, typeof(Position3D), out var middle));
        Assert.Equal(Point(2, 4, 1), middle);

        // A zero direction has no line to move along: the formula compiles, its evaluation fails.
        var zeroDirection = Context((Point(1, 2, 3), typeof(Position3D)), (Vector3.Zero, typeof(Vector3)));
        Assert.True(evaluator.TryCompile("MovePointAlongLine({0}, {1}, Meter(1))", zeroDirection, typeof(Position3D)));
        Assert.False(evaluator.TryEvaluate("MovePointAlongLine({0}, {1}, Meter(1))", zeroDirection, typeof(Position3D), out _));
    }

    [Fact]
    public async Task AFunctionRefusingItsArgumentFailsTheFormulaNotTheCaller()
    {
        await using var root = Start();
        var evaluator = ContainerTests.Resolve<IConcurrentExpressionEvaluator>(root.CreateLifetime());
        var context = Context((Meters(2), typeof(Length)));

        // "ft" is no unit of ToString for lengths: the function throws, and the evaluator reports the formula as failed.
        Assert.True(evaluator.TryCompile("ToString({0}, \"ft\")", context, typeof(string)));
        Assert.False(evaluator.TryEvaluate("ToString({0}, \"ft\")", context, typeof(string), out var result));
        Assert.Null(result);
        Assert.True(evaluator.TryEvaluate("ToString({0}, \"m\")", context, typeof(string), out result));
        Assert.Equal("2", result);
    }

    [Fact]
    public async Task TheVentilationEntrysDefaultColourTableReadsAsSpeedsAndColours()
    {
        await using var root = Start();
        var evaluator = ContainerTests.Resolve<IConcurrentExpressionEvaluator>(root.CreateLifetime());

        // The table 083 gives every ventilation system entry (ISystemEnterVentilationEquipment.ColorTable), from still air up.
        var table = ColorTableDefaultValueProvider.DefaultTable;
        var text = (string)Evaluate(evaluator, "ToString({0}, \" | \", \"m\", \"s\")", typeof(string), (table, typeof(IReadOnlyList<SpeedColorPair>)));

        Assert.Equal(
            "{0} : {R: 0, G: 0, B: 255, A: 255, by layer: No} | {2} : {R: 0, G: 192, B: 0, A: 255, by layer: No} | " +
            "{4} : {R: 255, G: 255, B: 0, A: 255, by layer: No} | {6} : {R: 255, G: 128, B: 0, A: 255, by layer: No} | " +
            "{8} : {R: 255, G: 0, B: 0, A: 255, by layer: No}", text);
    }
}
