/*
 * Checks custom enum values against the values a range allows, and builds the exception raised for
 * a value that is not allowed.
 */
using Galmeria.CommonValueObjects;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    internal static class CustomEnumHelper
    {
        internal static void ThrowIfThereIsValueOutOfRange(ReadOnlyList<CustomEnumValue> collection, RangeValues rangeValues)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(collection.IsValid, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(rangeValues);

            foreach (CustomEnumValue value in collection)
            {
                // The first value missing from the range's Values stops the loop with
                // InvalidOperationException; an empty collection passes.
                if(!rangeValues.Values.Contains(value))
                {
                    throw NewValueOutOfRangeException(value);
                }
            }
        }

        internal static InvalidOperationException NewValueOutOfRangeException(CustomEnumValue value)
        {
            Guard.ThrowIf.Argument.IsNull(value);
            return new InvalidOperationException($"Custom enum value {value.Value} is out of range valid values");
        }
    }
}
