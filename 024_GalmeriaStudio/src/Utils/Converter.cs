using System;
using System.ComponentModel;
using System.Globalization;
using Galmeria.Utils;

namespace Galmeria.Studio.Utils
{
    /// <summary>
    /// Value &lt;-&gt; text conversions of the settings, the data base and the grids, in the current
    /// culture (the same culture object.ToString() writes with). Colours go through
    /// GalvaRio.Utils.SystemColors (names or "r, g, b").
    /// </summary>
    public static class Converter
    {
        public static string ToString(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is CwColor)
                return GalvaRio.Utils.SystemColors.ConvertToString((CwColor)value);
            if (value is System.Drawing.Color)
            {
                var c = (System.Drawing.Color)value;
                return GalvaRio.Utils.SystemColors.ConvertToString(new CwColor(c.A, c.R, c.G, c.B));
            }
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
        }

        public static CwColor ToColor(string value)
        {
            return GalvaRio.Utils.SystemColors.ConvertToColor(value);
        }

        /// <summary>
        /// Empty text gives 0.
        /// </summary>
        public static int ToInt(string value)
        {
            if (string.IsNullOrEmpty(value))
                return 0;
            return int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Empty text gives 0; both '.' and ',' are taken as the decimal separator.
        /// </summary>
        public static double ToDouble(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
                return 0;
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string text = value.Trim().Replace(".", separator).Replace(",", separator);
            return double.Parse(text, NumberStyles.Float, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Text to a value of type: strings stay, enums by name or number, colours as in ToColor,
        /// numbers as ToInt / ToDouble, the rest through the type's TypeConverter. Empty text gives the
        /// type's default value.
        /// </summary>
        public static object ToObject(string value, Type type)
        {
            if (type == typeof(string))
                return value;
            if (string.IsNullOrEmpty(value))
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(CwColor))
                return ToColor(value);
            if (type == typeof(int))
                return ToInt(value);
            if (type == typeof(double))
                return ToDouble(value);
            return TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.CurrentCulture, value);
        }
    }
}
