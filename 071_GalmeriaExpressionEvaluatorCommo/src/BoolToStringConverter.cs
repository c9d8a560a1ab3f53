/*
 * Maps a bool to the localized Yes or No resource text; the bool value-type converter and color
 * descriptions go through it.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    internal static class BoolToStringConverter
    {
        internal static string Convert(bool value)
        {
            // Both bool keys are present, so this lookup cannot miss.
            return Values[value];
        }

        private static readonly IReadOnlyDictionary<bool, string> Values = new Dictionary<bool, string>
            {
                {true, ExpressionEvaluator.CommonFunctions.Resources.Strings.Yes},
                {false, ExpressionEvaluator.CommonFunctions.Resources.Strings.No},
            };
    }
}
