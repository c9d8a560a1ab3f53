/*
 * Encodes which of a range's values are selected as space-separated digits, one per range value in
 * range order: 0 for selected, 1 for not.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using System.Text;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    internal static class EnumCollectionToMaskedPriorityConverter
    {
        private const char Separator = ' ';
        private const char SelectedValuePriority = '0';
        private const char UnSelectedValuePriority = '1';

        internal static string ToSoringPriority<T>(
            ReadOnlyList<T> collection, ReadOnlyList<T> rangeValidValues)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(rangeValidValues.IsValid, nameof(rangeValidValues));
            Guard.ThrowIf.Argument.IsStructNotInitialized(collection.IsValid, nameof(collection));

            if (rangeValidValues.IsEmpty)
            {
                return string.Empty;
            }

            // Capacity is one digit per value plus one separator between each pair, so three
            // values give 2*3-1 = 5 characters, as in "0 1 0".
            StringBuilder stringBuilder = new StringBuilder((2 * rangeValidValues.Count) - 1);
            foreach (T value in rangeValidValues)
            {
                if (stringBuilder.Length != 0)
                {
                    stringBuilder.Append(Separator);
                }

                // Values in the collection that are not in the range leave no mark, and a
                // duplicate in the range gets its own digit.
                char symbol = collection.Contains(value) ? SelectedValuePriority : UnSelectedValuePriority;
                stringBuilder.Append(symbol);
            }

            return stringBuilder.ToString();
        }
    }
}
