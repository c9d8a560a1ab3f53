/*
 * Returns the text of a single custom enum value, but only after confirming it belongs to the
 * valid range the evaluation context reports for it. If no range is found, an empty range is used,
 * so every value except CustomEnumValue.Empty then throws.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
[DoNotGenerateOverloadForCollections]
public sealed class CustomEnumToStringFunction : ICustomFunction<CustomEnumValue, string>
{
    public string Name => nameof(Galmeria.ExpressionEvaluator.CommonFunctions.CustomEnumToStringFunction.ToString);

    public string Description => Strings.ToStringDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, CustomEnumValue value)
    {
        Guard.ThrowIf.Argument.IsNull(evaluationContext);
        Guard.ThrowIf.Argument.IsNull(value);

        // The empty value short-circuits to an empty string before any range lookup.
        if (value.Equals(CustomEnumValue.Empty))
        {
            return string.Empty;
        }

        if (!evaluationContext.GetCustomEnumRangeValidValuesByValue(value).ValueOrDefault(RangeValues.Empty).Values.Contains(value))
        {
            throw CustomEnumHelper.NewValueOutOfRangeException(value);
        }

        return value.Value;
    }
}
