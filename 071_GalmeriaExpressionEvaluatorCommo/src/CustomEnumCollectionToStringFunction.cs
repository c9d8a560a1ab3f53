/*
 * Converts a collection of custom enum values into one string joined by a separator. Evaluate
 * first checks its arguments and fetches the valid range of values from the evaluation context.
 * CustomEnumHelper throws if any input value lies outside that range. It then walks the range, not
 * the input, and appends each value the collection contains. The output therefore follows range
 * order and never repeats a value.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using System.Collections.Generic;
using System.Text;

using Galmeria.CommonValueObjects;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Extensions;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed class CustomEnumCollectionToStringFunction : ICustomFunction<IReadOnlyList<CustomEnumValue>, string, string>
{
    public string Name => nameof(Galmeria.ExpressionEvaluator.CommonFunctions.CustomEnumCollectionToStringFunction.ToString);

    public string Description => Strings.EnumCollectionToStringFunction;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<CustomEnumValue> collection, string separator)
    {
        Guard.ThrowIf.Argument.IsNull(separator);
        Guard.ThrowIf.Argument.IsNull(collection);
        Guard.ThrowIf.Argument.IsNull(evaluationContext);

        // When the context finds no range, RangeValues.Empty stands in, and the out-of-range check
        // runs against an empty set.
        RangeValues validValues = evaluationContext
            .GetCustomEnumRangeValidValuesByValue(collection)
            .ValueOrDefault(RangeValues.Empty);
        CustomEnumHelper.ThrowIfThereIsValueOutOfRange(collection.ToReadOnly(), validValues);

        // An empty range yields an empty string and skips building.
        if (validValues.Values.IsEmpty())
        {
            return string.Empty;
        }

        StringBuilder stringBuilder = new StringBuilder();

        // Example: range {A, B, C}, collection {C, A, A}, separator ", " gives "A, C". Entries of
        // the range that are not CustomEnumValue are skipped.
        foreach (object orderValue in validValues.Values)
        {
            if (orderValue is CustomEnumValue enumValue && collection.Contains(enumValue))
            {
                // The separator goes only between items, so there is no leading or trailing
                // separator.
                if (stringBuilder.Length != 0)
                {
                    stringBuilder.Append(separator);
                }

                stringBuilder.Append(enumValue.Value);
            }
        }

        return stringBuilder.ToString();
    }
}
