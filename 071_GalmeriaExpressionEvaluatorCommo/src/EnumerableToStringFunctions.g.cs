// The source generator's output for the [GenerateImplementation(typeof(X))] list of EnumerableToStringFunction
// (EnumerableToStringFunctions.cs) and the generated halves of the partial EnumerableToStringFunctionFor* classes.
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForMeter : ICustomFunction<IReadOnlyList<Meter>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForMeter _toStringFunction = new ToStringFunctionForMeter();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Meter> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForLength : ICustomFunction<IReadOnlyList<Length>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForLength _toStringFunction = new ToStringFunctionForLength();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Length> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForAngle : ICustomFunction<IReadOnlyList<Angle>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForAngle _toStringFunction = new ToStringFunctionForAngle();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Angle> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForPrincipalAngle : ICustomFunction<IReadOnlyList<PrincipalAngle>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForPrincipalAngle _toStringFunction = new ToStringFunctionForPrincipalAngle();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<PrincipalAngle> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForArea : ICustomFunction<IReadOnlyList<Area>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForArea _toStringFunction = new ToStringFunctionForArea();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Area> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForSquareMeter : ICustomFunction<IReadOnlyList<SquareMeter>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForSquareMeter _toStringFunction = new ToStringFunctionForSquareMeter();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<SquareMeter> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForBool : ICustomFunction<IReadOnlyList<bool>, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForBool _toStringFunction = new ToStringFunctionForBool();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<bool> collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForBoundingBox3D : ICustomFunction<IReadOnlyList<BoundingBox3D>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForBoundingBox3D _toStringFunction = new ToStringFunctionForBoundingBox3D();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<BoundingBox3D> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForColor : ICustomFunction<IReadOnlyList<Color>, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForColor _toStringFunction = new ToStringFunctionForColor();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Color> collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForDateTime : ICustomFunction<IReadOnlyList<NullableWrapperOfStruct<DateTime>>, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForDateTime _toStringFunction = new ToStringFunctionForDateTime();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<NullableWrapperOfStruct<DateTime>> collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForDistance : ICustomFunction<IReadOnlyList<Distance>, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForDistance _toStringFunction = new ToStringFunctionForDistance();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Distance> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForDouble : ICustomFunction<IReadOnlyList<double>, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForDouble _toStringFunction = new ToStringFunctionForDouble();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<double> collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForGraphicSymbolPath : ICustomFunction<IReadOnlyList<GraphicSymbolPath>, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForGraphicSymbolPath _toStringFunction = new ToStringFunctionForGraphicSymbolPath();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<GraphicSymbolPath> collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element));
        }
        return stringBuilder.ToString();
    }
}

public sealed partial class EnumerableToStringFunctionForGuid
{
    private readonly ToStringFunctionForGuid _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForInt
{
    private readonly ToStringFunctionForInt _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForLinearWeight
{
    private readonly ToStringFunctionForLinearWeight _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForNonNegativeScalar
{
    private readonly ToStringFunctionForNonNegativeScalar _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForPascal
{
    private readonly ToStringFunctionForPascal _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForPosition2D
{
    private readonly ToStringFunctionForPosition2D _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForPosition3D
{
    private readonly ToStringFunctionForPosition3D _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForPositiveScalar
{
    private readonly ToStringFunctionForPositiveScalar _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForPressure
{
    private readonly ToStringFunctionForPressure _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForSpeed
{
    private readonly ToStringFunctionForSpeed _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForTemperature
{
    private readonly ToStringFunctionForTemperature _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForTransformationMatrix
{
    private readonly ToStringFunctionForTransformationMatrix _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForUint
{
    private readonly ToStringFunctionForUint _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForUrlString
{
    private readonly ToStringFunctionForUrlString _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForVector3
{
    private readonly ToStringFunctionForVector3 _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForVolumetricFlow
{
    private readonly ToStringFunctionForVolumetricFlow _toStringFunction;
}

public sealed partial class EnumerableToStringFunctionForZeroToOneScalar
{
    private readonly ToStringFunctionForZeroToOneScalar _toStringFunction;
}
