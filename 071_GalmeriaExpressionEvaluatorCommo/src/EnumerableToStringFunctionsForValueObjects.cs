using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;
using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.HVAC.ValueObjects;
using Galmeria.MeshCompression;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForSpeedColorPair : ICustomFunction<IReadOnlyList<SpeedColorPair>, string, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForSpeedColorPair _toStringFunction = new ToStringFunctionForSpeedColorPair();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<SpeedColorPair> collection, string separator, string arg0, string arg1)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        Guard.ThrowIf.Argument.IsNull(arg1);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0, arg1));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForCompressedMesh : ICustomFunction<IReadOnlyList<CompressedMesh>, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForCompressedMesh _toStringFunction = new ToStringFunctionForCompressedMesh();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<CompressedMesh> collection, string separator)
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
public sealed class EnumerableToStringFunctionForProjectionTransformationMatrix : ICustomFunction<IReadOnlyList<ProjectionTransformationMatrix>, string, string, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForProjectionTransformationMatrix _toStringFunction = new ToStringFunctionForProjectionTransformationMatrix();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<ProjectionTransformationMatrix> collection, string separator, string arg0, string arg1)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);
        Guard.ThrowIf.Argument.IsNull(arg1);
        var stringBuilder = new StringBuilder();
        foreach (var element in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }
            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0, arg1));
        }
        return stringBuilder.ToString();
    }
}

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForFilePath : ICustomFunction<IReadOnlyList<FilePath>, string, string>
{
    public string Name => "ToString";
    private readonly ToStringFunctionForFilePath _toStringFunction = new ToStringFunctionForFilePath();

    public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction) _toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<FilePath> collection, string separator)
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
