/*
 * Holds shared numeric format strings that show up to three decimals, drop trailing zeros, and
 * print zero as 0.
 */
using Galmeria.ValueObjectsFormat.Resources;
using static Galmeria.ValueObjectsFormat.Resources.Strings;

namespace Galmeria.ValueObjectsFormat;

public static class ValueObjectsFormatter
{
    private const string DigitsAfterPoint = "###";

    /// <summary>
    /// The sections cover positive, negative and zero values, so 1.5 gives "1.5", -2.25 gives
    /// "-2.25" and 0 gives "0".
    /// </summary>
    public const string CommonSpecifier = $"0.{DigitsAfterPoint};-0.{DigitsAfterPoint};0";
    public const string CommonFormat    = $"{{0:{CommonSpecifier}}}";
}
