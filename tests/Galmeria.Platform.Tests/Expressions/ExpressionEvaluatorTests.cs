/*
 * Tests of the expression evaluator, which CreateEvaluator builds by hand from a function schema,
 * a converter schema, a type builder, a compiled-expressions cache and a property name provider.
 * Formulas refer to the parameters of an ExpressionEvaluationContext by {index}, and Context adds
 * each value with its type in order. TryCompile and TryEvaluate report failure by returning false
 * with a null result. The tests check this for syntax errors, unknown functions or placeholders, a
 * missing converter and a not-a-number result. Other tests cover the custom function registrator,
 * logical expressions and the dependency remover that renumbers placeholders.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Core.Container;
using Galmeria.ExpressionEvaluator;
using Galmeria.ExpressionEvaluator.Implementation;
using System.Reflection;

namespace Galmeria.Platform.Tests.Expressions;

public class ExpressionEvaluatorTests
{
    [Fact]
    public void ArithmeticFormulaWithParametersIsCompiledAndEvaluated()
    {
        var evaluator = CreateEvaluator();
        var context = Context((1.5, typeof(double)), (4, typeof(int)));

        Assert.True(evaluator.TryCompile("{0} * 2 + {1}", context, typeof(double)));
        Assert.True(evaluator.TryEvaluate("{0} * 2 + {1}", context, typeof(double), out var result));
        // 1.5 * 2 + 4 gives 7.0, with the int parameter combined with the double one.
        Assert.Equal(7.0, result);
    }

    [Fact]
    public void ParameterOfAnotherValueTypeGoesThroughTheConversionTable()
    {
        var evaluator = CreateEvaluator(new TestLengthToDoubleConverter());
        var context = Context((new TestLength(2.5), typeof(TestLength)));

        // Twice takes a double, so the TestLength argument goes through
        // TestLengthToDoubleConverter before the call.
        Assert.True(evaluator.TryEvaluate("Twice({0})", context, typeof(double), out var result));
        Assert.Equal(50.0, result); // the converter gives 25 for 2.5
        // A bare placeholder is converted to the requested double result in the same way, giving
        // 25 with no doubling.
        Assert.True(evaluator.TryEvaluate("{0}", context, typeof(double), out result));
        Assert.Equal(25.0, result);
    }

    [Fact]
    public void ConversionWithoutAConverterIsRefused()
    {
        var evaluator = CreateEvaluator();
        var context = Context((new TestLength(2.5), typeof(TestLength)));

        // With no converters there is no way from TestLength to double, so evaluation fails.
        Assert.False(evaluator.TryEvaluate("Twice({0})", context, typeof(double), out var result));
        Assert.Null(result);
    }

    [Fact]
    public void FormulaWithSyntaxErrorIsRefused()
    {
        var evaluator = CreateEvaluator();
        var context = Context((1.0, typeof(double)));

        Assert.False(evaluator.TryCompile("{0} +", context, typeof(double)));
        Assert.False(evaluator.TryEvaluate("{0} +", context, typeof(double), out var result));
        Assert.Null(result);
        // An unclosed call also fails to parse as a logical expression, even with no context
        // given.
        Assert.False(evaluator.TryGetLogicalExpression("Twice(", out _));
    }

    [Fact]
    public void UnknownFunctionOrPlaceholderIsRefused()
    {
        var evaluator = CreateEvaluator(new TestLengthToDoubleConverter());
        var context = Context((new TestLength(1), typeof(TestLength)));

        Assert.False(evaluator.TryCompile("Nope({0})", context, typeof(double)));
        // Only one parameter exists, so {1} is out of range.
        Assert.False(evaluator.TryCompile("{1}", context, typeof(double)));
    }

    [Fact]
    public void NotANumberResultCountsAsFailure()
    {
        var evaluator = CreateEvaluator();

        // 0.0 / 0.0 is NaN in floating point, and the evaluator reports that as failure.
        Assert.False(evaluator.TryEvaluate("{0} / {0}", Context((0.0, typeof(double))), typeof(double), out var result));
        Assert.Null(result);
    }

    [Fact]
    public void CustomFunctionFromTheRegistryIsCalled()
    {
        // The registrator sees only TwiceFunction and TestLength. TestLength has no CustomFunction
        // attribute, so only one registration comes back, as checked below.
        var registrations = new CustomFunctionRegistrator().GetRegistrations(new TestTypesProvider(typeof(TwiceFunction), typeof(TestLength)));
        // Function instances are created from the registrations' component types, and no
        // converters are given.
        var functions = registrations.Select(r => (ICustomFunction)Activator.CreateInstance(r.ComponentType)!).ToArray();
        var evaluator = CreateEvaluator(functions, []);

        Assert.Equal([typeof(TwiceFunction)], registrations.Select(r => r.ComponentType));
        // Twice(3) + 1 is 7.
        Assert.True(evaluator.TryEvaluate("Twice({0}) + 1", Context((3.0, typeof(double))), typeof(double), out var result));
        Assert.Equal(7.0, result);
        // A call parses to an IFunction whose Identifier is the function's name. Plain arithmetic
        // parses to an IUsualExpression.
        Assert.True(evaluator.TryGetLogicalExpression("Twice(1)", out var logical));
        Assert.Equal("Twice", Assert.IsAssignableFrom<IFunction>(logical).Identifier);
        Assert.True(evaluator.TryGetLogicalExpression("1 + 2", out logical));
        Assert.IsAssignableFrom<IUsualExpression>(logical);
    }

    [Fact]
    public void RegistryRefusesMarkedClassThatIsNoFunction()
    {
        // Made at run time in an assembly that the platform's own scan of Galmeria.* assemblies never sees.
        var module = System.Reflection.Emit.AssemblyBuilder.DefineDynamicAssembly(new("NotScanned"), System.Reflection.Emit.AssemblyBuilderAccess.Run).DefineDynamicModule("NotScanned");
        // A public sealed type that implements nothing, marked with CustomFunctionAttribute
        // through the attribute's parameterless constructor.
        var type = module.DefineType("NotAFunction", System.Reflection.TypeAttributes.Public | System.Reflection.TypeAttributes.Sealed);
        type.SetCustomAttribute(new(typeof(CustomFunctionAttribute).GetConstructor(Type.EmptyTypes)!, []));
        // The registrator throws for a marked type that is not a custom function.
        Assert.Throws<InvalidOperationException>(() => new CustomFunctionRegistrator().GetRegistrations(new TestTypesProvider(type.CreateType())));
    }

    [Fact]
    public void DependencyCleanupRenumbersAndDropsUnusedAndRepeatedDependencies()
    {
        var remover = new ConcurrentDependencyRemover();

        // Indexes 0 and 2 both hold "A", so {2} becomes {0} and {1} stays "B". "C" is never used
        // and is dropped, and the doubled braces {{x}} stay as literal text.
        var expression = remover.CleanupDependencies("{2}+{1}+{{x}}", ConstantList.Create("A", "B", "A", "C"), out var cleaned);

        Assert.Equal("{0}+{1}+{{x}}", expression);
        // cleaned is read by index so that its elements are compared in order.
        Assert.Equal(["A", "B"], Enumerable.Range(0, cleaned.Count).Select(i => cleaned[i]));
    }

    [Fact]
    public void DependencyCleanupKeepsAllUsedDistinctDependencies()
    {
        var dependencies = ConstantList.Create("A", "B");

        var expression = new ConcurrentDependencyRemover().CleanupDependencies("{1}-{0}", dependencies, out var cleaned);

        // Every dependency is used and distinct, so the expression and the list come back
        // unchanged, even though {1} appears before {0}.
        Assert.Equal("{1}-{0}", expression);
        Assert.Equal(dependencies, cleaned);
    }

    [Fact]
    public void DependencyCleanupGivesRoomForRenumberedPlaceholdersThatGrowLonger()
    {
        // {9} is first used after ten others, so each of its eleven uses becomes the one character longer {10}.
        var dependencies = ConstantList.Create("A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L");
        // Index 11, "L", is never used, so it is dropped. The rest are renumbered in order of
        // first use: "K" first, then "A" to "J".
        var input = "{10}{0}{1}{2}{3}{4}{5}{6}{7}{8}" + string.Concat(Enumerable.Repeat("{9}", 11));

        var expression = new ConcurrentDependencyRemover().CleanupDependencies(input, dependencies, out var cleaned);

        Assert.Equal("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}" + string.Concat(Enumerable.Repeat("{10}", 11)), expression);
        Assert.Equal(["K", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J"], Enumerable.Range(0, cleaned.Count).Select(i => cleaned[i]));
    }

    /// <summary>
    /// Twice is always registered here, and the converters are the caller's.
    /// </summary>
    private static ConcurrentExpressionEvaluator CreateEvaluator(params IValueTypeConverter[] converters) =>
        CreateEvaluator([new TwiceFunction()], converters);

    private static ConcurrentExpressionEvaluator CreateEvaluator(ICustomFunction[] functions, IValueTypeConverter[] converters)
    {
        var propertyNames = new ConcurrentPropertyNameProvider();
        // One property name provider instance is shared by the type builder and the evaluator.
        return new ConcurrentExpressionEvaluator(new FunctionSchema(functions.ToConstantList()), new ConverterSchema(converters),
            new ConcurrentTypeBuilder(propertyNames), new ConcurrentCompiledExpressionsCache(), propertyNames);
    }

    private static ExpressionEvaluationContext Context(params (object Value, Type Type)[] parameters)
    {
        // The capacity is the number of parameters. Each value is added with its given type, in
        // the order the placeholders index them.
        var builder = new ExpressionParameters.Builder(parameters.Length);
        foreach (var (value, type) in parameters)
            builder.Add(value, type);
        return new ExpressionEvaluationContext(builder.MoveToExpressionParameters(), null);
    }

    private sealed record FunctionSchema(ConstantList<ICustomFunction> CustomFunctions) : IConcurrentCustomFunctionsSchema;

    private sealed record ConverterSchema(IReadOnlyList<IValueTypeConverter> Converters) : IValueTypeConvertersSchema;

    private sealed class TestTypesProvider(params Type[] types) : IGalmeriaTypesProvider
    {
        /// <summary>
        /// Only TypesWithAttribute is implemented, by filtering the types given to the constructor.
        /// Every other member throws, so any call to one of them would fail the test.
        /// </summary>
        public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : Attribute => new TypeEnumeration(types).WithAttribute<TAttribute>();
        public ConstantList<Assembly> Assemblies => throw new NotSupportedException();
        public ConstantList<Type> Types => throw new NotSupportedException();
        public TypeEnumeration EnumerateTypes() => throw new NotSupportedException();
        public TypeEnumeration TypesWithBase<TBase>() => throw new NotSupportedException();
        public TypeEnumeration TypesWithBase(Type baseType) => throw new NotSupportedException();
    }
}

public readonly record struct TestLength(double Value);

public sealed class TestLengthToDoubleConverter : ValueTypeConverter<TestLength, double>
{
    /// <summary>
    /// Multiplies by ten, so 2.5 converts to 25.
    /// </summary>
    public override double Convert(ExpressionEvaluationContext context, TestLength from) => from.Value * 10;
}

[CustomFunction]
public sealed class TwiceFunction : ICustomFunction<double, double>
{
    /// <summary>
    /// Formulas call the function by this name, and a parsed call reports it as its Identifier.
    /// </summary>
    public string Name => "Twice";
    public string Description => "Doubles its argument.";
    public double Evaluate(ExpressionEvaluationContext evaluationContext, double value) => value * 2;
}
