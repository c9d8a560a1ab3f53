using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Text;
using Guard;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed partial class EnumerableToStringFunctionForGuid : ICustomFunction<IReadOnlyList<System.Guid>, string, string>
{
    public string Name => "ToString";

    public string Description =>
        Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription,
            string.Empty));

    public EnumerableToStringFunctionForGuid()
    {
        _toStringFunction = new ToStringFunctionForGuid();
    }

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<System.Guid> collection,
        string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
        Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
        Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));

        var sb = new StringBuilder();
        foreach (var item in collection)
        {
            if (sb.Length != 0)
            {
                sb.Append(separator);
            }

            sb.Append(_toStringFunction.Evaluate(evaluationContext, item));
        }

        return sb.ToString();
    }
}
