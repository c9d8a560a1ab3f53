/*
 * Finds the valid-value range tied to a parameter value of the current evaluation context and
 * checks that it holds only custom enum values. Parameters are matched by reference identity, so
 * the argument must be the very object the context holds. The range is read from the same index of
 * RangesValidValues.
 */
using Galmeria.CommonValueObjects;
using Galmeria.Functional;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    internal static class ExpressionEvaluationContextExtensions
    {
        public static Optional<RangeValues> GetCustomEnumRangeValidValuesByValue<TValue>(
            this ExpressionEvaluationContext evaluationContext, TValue value) where TValue : class
        {
            Guard.ThrowIf.Argument.IsNull(value);
            Guard.ThrowIf.Argument.IsNull(evaluationContext);

            for (int index = 0; index < evaluationContext.ParameterValues.Count; ++index)
            {
                if (ReferenceEquals(value, evaluationContext.ParameterValues[index]))
                {
                    Optional<RangeValues> rangeValues = evaluationContext.RangesValidValues[index];
                    ThrowIfNotCustomEnumValues(rangeValues);
                    return rangeValues;
                }
            }

            // Reached when no parameter is that exact object, even if an equal copy is present.
            throw new InvalidOperationException("The value is not from the current context");
        }

        private static void ThrowIfNotCustomEnumValues(Optional<RangeValues> rangeValues)
        {
            // An absent range is checked as empty and passes; the caller still gets the absent
            // optional back.
            foreach (object value in rangeValues.ValueOrDefault(RangeValues.Empty).Values)
            {
                if (value is not CustomEnumValue)
                {
                    throw new ArgumentException($"Only {nameof(CustomEnumValue)} " +
                                                $"expected to be in range valid values, but was: {value.GetType()}");
                }
            }
        }
    }
}
