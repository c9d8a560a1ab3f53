using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Text;
using Guard;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed partial class EnumerableToStringFunctionForTransformationMatrix : ICustomFunction<IReadOnlyList<TransformationMatrix>, string, string, string, string>
{
    public string Name => "ToString";

    public string Description =>
        Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription,
            string.Empty));

    public EnumerableToStringFunctionForTransformationMatrix()
    {
        _toStringFunction = new ToStringFunctionForTransformationMatrix();
    }

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<TransformationMatrix> collection,
        string separator, string arg0, string arg1)
    {
        Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
        Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
        Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
        Guard.ThrowIf.Argument.IsNull(arg0, nameof(arg0));
        Guard.ThrowIf.Argument.IsNull(arg1, nameof(arg1));

        var sb = new StringBuilder();
        foreach (var item in collection)
        {
            if (sb.Length != 0)
            {
                sb.Append(separator);
            }

            sb.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1));
        }

        return sb.ToString();
    }
}
