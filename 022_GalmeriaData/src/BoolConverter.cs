/*
 * Converts between bool and the strings that spreadsheets use for yes/no. Reading a string trims
 * it and compares it, ignoring case, against the yes words and then the no words; any other text
 * throws FormatException. Writing turns true into Yes and every other value into No.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Galmeria.Data
{
    /// <summary>
    /// Yes/no values as the spreadsheets show them: "Да" and "Нет"; read back also from
    /// True/False, Yes/No and 1/0.
    /// </summary>
    public class BoolConverter : TypeConverter
    {
        private const string Yes = "Да";
        private const string No = "Нет";

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Values that are not strings are passed to the base converter.
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            // Surrounding spaces are ignored, so " да " still matches Yes and gives true.
            text = text.Trim();
            if (text.Equals(Yes, StringComparison.OrdinalIgnoreCase) || text.Equals("True", StringComparison.OrdinalIgnoreCase) ||
                text.Equals("Yes", StringComparison.OrdinalIgnoreCase) || text == "1")
                return true;
            // An empty or all-space cell counts as false rather than an error. Only the exact
            // digits "1" and "0" are accepted, so "2" or "01" fall through to the exception.
            if (text.Length == 0 || text.Equals(No, StringComparison.OrdinalIgnoreCase) || text.Equals("False", StringComparison.OrdinalIgnoreCase) ||
                text.Equals("No", StringComparison.OrdinalIgnoreCase) || text == "0")
                return false;
            throw new FormatException(string.Format("\"{0}\" не является значением Да/Нет", text));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return value is bool && (bool)value ? Yes : No;
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
