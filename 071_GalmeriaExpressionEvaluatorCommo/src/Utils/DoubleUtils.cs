using System.Globalization;

namespace Galmeria.Utils;

internal static class DoubleUtils
{
    /// <summary>
    /// The decimal separator is always a point and an exponent is allowed, whatever the user's locale; a text that is
    /// no number throws FormatException.
    /// </summary>
    public static double ParseWithInvariantCulture(string text)
    {
        Guard.ThrowIf.Argument.IsNull(text);

        return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
