/*
 * Parses and formats doubles with one shared NumberFormatInfo whose decimal separator is ','.
 * Before parsing, every '.' in the input is turned into ',', so "1.5" and "1,5" both read as 1.5,
 * and null or empty input reads as 0. Formatting writes ',' as the separator.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;

namespace Galmeria.Extensions {
    /// <summary>
    /// Parses double from string. Decimal part may be separated by '.' or ','.
    /// </summary>
    [PublicAPI]
    public static class DoubleParser {
        // This custom format provider always treats ',' as separator of decimal part.
        readonly static IFormatProvider Formater = new NumberFormatInfo { NumberDecimalSeparator = "," };

        public static double Parse(string strDouble) {
            // Null or empty returns 0 instead of throwing; other unparseable text throws from
            // double.Parse.
            if (string.IsNullOrEmpty(strDouble)) {
                return 0;
            }
            strDouble = ReplaceDotsWithCommas(strDouble);
            return double.Parse(strDouble, Formater);
        }

        static string ReplaceDotsWithCommas(string strDouble) {
            return strDouble.Replace('.', ',');
        }

        public static bool TryParse(string strDouble, out double doubleValue) {
            // Null or empty counts as a successful parse of 0, so callers cannot tell it apart
            // from "0".
            if (string.IsNullOrEmpty(strDouble)) {
                doubleValue = 0;
                return true;
            }
            strDouble = ReplaceDotsWithCommas(strDouble);
            // NumberStyles.Any also admits currency symbols, parentheses and trailing signs, which
            // Parse with its default style does not accept.
            return double.TryParse(strDouble, NumberStyles.Any, Formater, out doubleValue);
        }

        public static string ToString(double val, string? format = null) {
            // A null or empty format falls back to "G", so 0.5 becomes "0,5".
            return string.IsNullOrEmpty(format)
                       ? val.ToString("G", Formater)
                       : val.ToString(format, Formater);
        }
    }
}
