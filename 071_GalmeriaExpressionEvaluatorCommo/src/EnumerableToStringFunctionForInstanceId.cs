/*
 * Turns a list of InstanceId values into one string. Each element is rendered through a single
 * ToStringFunctionForInstanceId, which takes no formatting argument here, and the results are
 * joined with the separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

[CustomFunction]
public sealed class EnumerableToStringFunctionForInstanceId : ICustomFunction<IReadOnlyList<InstanceId>, string, string>
{
    private readonly ICustomFunction<InstanceId, string> _toStringFunction;

    public EnumerableToStringFunctionForInstanceId()
    {
        _toStringFunction = new ToStringFunctionForInstanceId();
    }

    public string Name => "ToString";

    /// <summary>
    /// The collection description template receives the per-item description with the shared
    /// ToString text removed.
    /// </summary>
    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<InstanceId> collection, string separator)
    {
        // Only the separator, the list and the context are checked, because this function takes no
        // extra argument.
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);

        var stringBuilder = new StringBuilder();

        foreach (InstanceId item in collection)
        {
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item));
        }

        return stringBuilder.ToString();
    }
}
