/*
 * Joins a list of CalendarTimeInterval values into one string. One
 * ToStringFunctionForCalendarTimeInterval renders each element with the caller's arg0, and the
 * results are joined with the caller's separator.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class EnumerableToStringFunctionForCalendarTimeInterval : ICustomFunction<IReadOnlyList<CalendarTimeInterval>, string, string, string>
{
    /// <summary>
    /// Created once in the constructor and reused for every element and every call.
    /// </summary>
    private readonly ICustomFunction<CalendarTimeInterval, string, string> _toStringFunction;

    public EnumerableToStringFunctionForCalendarTimeInterval()
    {
        _toStringFunction = new ToStringFunctionForCalendarTimeInterval();
    }

    public string Name => "ToString";

    /// <summary>
    /// Takes the per-item function's description, removes the shared ToString wording, and wraps
    /// the rest in the collection template.
    /// </summary>
    public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<CalendarTimeInterval> collection, string separator, string arg0)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(arg0);

        var stringBuilder = new StringBuilder();

        foreach (CalendarTimeInterval item in collection)
        {
            // A separator is added only once text exists. If the first element renders as "", the
            // second element follows with no separator in front.
            if (stringBuilder.Length != 0)
            {
                stringBuilder.Append(separator);
            }

            stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0));
        }

        return stringBuilder.ToString();
    }
}
