/*
 * Converts between WPF Color and CwColor and exposes system colours through ICwSystemColors.
 * ConvertToColor parses text by trying, in this order, Colors and SystemColors names, quoted
 * names, hex literals, and integer channels split by the list separator. ConvertToString writes
 * the reverse: empty text for a default colour, a system colour name, a quoted named colour, or
 * separated channels. Named and system colours are found by reflection over the static properties
 * of Colors and SystemColors, with the lookup tables cached on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Reflection;
using Galmeria.Utils;
using System.Globalization;
using System.ComponentModel;

namespace Galmeria.Wpf
{
    public static class CwColorConverter
    {
        public static CwColor Convert(Color color)
        {
            // Channels are copied one to one, with no scaling.
            return new CwColor(color.A, color.R, color.G, color.B);
        }

        public static Color Convert(CwColor color)
        {
            return new Color { A = color.A, B = color.B, G = color.G, R = color.R };
        }
    }

    [CwSingletone(Iface = typeof(ICwSystemColors))]
    public class CwSystemColors : ICwSystemColors
    {
        public CwColor ControlTextBrushColor
        {
            // Each getter reads the system colour when it is called, so changes to system colours
            // show up.
            get { return CwColorConverter.Convert(SystemColors.ControlTextBrush.Color); }
        }

        public CwColor WindowTextColor
        {
            get { return CwColorConverter.Convert(SystemColors.WindowTextColor); }
        }

        public CwColor ControlTextColor
        {
            get { return CwColorConverter.Convert(SystemColors.ControlTextColor); }
        }

        public CwColor WindowColor
        {
            get { return CwColorConverter.Convert(SystemColors.WindowColor); }
        }

        /// <summary>
        /// Matches the property name exactly, with case counted. SystemColors also exposes brushes
        /// and resource keys; those fail the Color check and count as not found.
        /// </summary>
        private bool GetNamedColor(string colorName, out CwColor cwColor)
        {
            object value = null;
            cwColor = new CwColor();

            PropertyInfo[] properties = typeof(Colors).GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                if (propertyInfo.Name == colorName)
                {
                    value = propertyInfo.GetValue(null, null);
                    break;
                }
            }

            if ((value != null) && (value is Color))
            {
                cwColor = CwColorConverter.Convert((Color)value);
                return true;
            }

            properties = typeof(SystemColors).GetProperties();
            foreach (PropertyInfo propertyInfo in properties)
            {
                if (propertyInfo.Name == colorName)
                {
                    value = propertyInfo.GetValue(null, null);
                    break;
                }
            }

            if ((value != null) && (value is Color))
            {
                cwColor = CwColorConverter.Convert((Color)value);
                return true;
            }

            return false;
        }

        static private List<Color> GetNamedColors()
        {
            // Every Colors property holds a Color, so the cast holds for each entry.
            PropertyInfo[] properties = typeof(Colors).GetProperties();
            List<Color> list = new List<Color>();
            foreach (PropertyInfo propertyInfo in properties)
            {
                list.Add((Color)propertyInfo.GetValue(null, null));
            }
            return list;
        }

        public CwColor ConvertToColor(string strValue)
        {
            CwColor color = new CwColor();

            // Null, empty or blank text gives a default CwColor and no error.
            if (string.IsNullOrEmpty(strValue))
                return color;

            string value = strValue.Trim();

            if (value.Length == 0)
                return color;

            bool isColorConverted = GetNamedColor(value, out color);

            if (!isColorConverted)
            {
                CultureInfo currentCulture = CultureInfo.CurrentCulture;
                // The separator is the first character of the culture's list separator, such as
                // ',' under en-US. Whether it appears decides between single-token forms and
                // channel lists.
                char ch = currentCulture.TextInfo.ListSeparator[0];
                TypeConverter intTypeConverter = TypeDescriptor.GetConverter(typeof(int));
                if (-1 == value.IndexOf(ch))
                {
                    if (((2 <= value.Length) && ((value[0] == '\'') || (value[0] == '"'))) && (value[0] == value[value.Length - 1]))
                    {
                        // A name inside matching single or double quotes, such as 'Red', is looked
                        // up without the quotes.
                        var str = value.Substring(1, value.Length - 2);
                        isColorConverted = GetNamedColor(str, out color);
                    }
                    else
                        if ((value.Length == 7 && value[0] == '#') ||
                             (value.Length == 9 && value[0] == '#') ||
                             (value.Length == 8 && (value.StartsWith("0x") || value.StartsWith("0X"))) ||
                             (value.Length == 8 && (value.StartsWith("&h") || value.StartsWith("&H"))))
                        {
                            // Int32Converter accepts the '#', '0x' and '&h' prefixes. ORing in
                            // 0xff000000 sets alpha to 255 in every hex form, the nine-character
                            // one included. For "#FF8000", 0x00FF8000 becomes 0xFFFF8000; its
                            // bytes on a little-endian machine are 00 80 FF FF, giving A 255, R
                            // 255, G 128, B 0.
                            int argb = unchecked((int)0xff000000) | (int)intTypeConverter.ConvertFromString(value);
                            byte[] bytes = BitConverter.GetBytes(argb);
                            byte alpha = bytes[3];
                            byte red = bytes[2];
                            byte green = bytes[1];
                            byte blue = bytes[0];
                            color = new CwColor(alpha, red, green, blue);
                            isColorConverted = true;
                        }
                }
                if (!isColorConverted)
                {
                    // Each part is parsed as an int; a part the converter cannot parse throws from
                    // the converter.
                    string[] values = value.Split(new char[] { ch });
                    int[] ints = new int[values.Length];
                    for (int index = 0; index < ints.Length; index++)
                        ints[index] = (int)intTypeConverter.ConvertFromString(values[index]);

                    switch (ints.Length)
                    {
                        case 1:
                            // A single integer is unpacked as ARGB from the high byte to the low.
                            // 16711680 (0x00FF0000) gives A 0, R 255, G 0, B 0.
                            color = new CwColor((byte)((ints[0] & 0xff000000) >> 24), (byte)((ints[0] & 0xff0000) >> 16), (byte)((ints[0] & 0xff00) >> 8), (byte)(ints[0] & 0xff));
                            isColorConverted = true;
                            break;

                        case 3:
                            // Three parts go to the three-argument constructor in the order given.
                            color = new CwColor((byte)ints[0], (byte)ints[1], (byte)ints[2]);
                            isColorConverted = true;
                            break;

                        case 4:
                            // Four parts are read as alpha, red, green, blue, the order
                            // ConvertToString writes.
                            color = new CwColor((byte)ints[0], (byte)ints[1], (byte)ints[2], (byte)ints[3]);
                            isColorConverted = true;
                            break;
                    }
                }
            }

            // Any other number of parts, such as two or five, and any unmatched name end here.
            if (!isColorConverted)
                throw new ArgumentException("Can't convert string to color");

            return color;
        }


        /// <summary>
        /// A map from Colors property names, built once on first use and reused after that.
        /// </summary>
        private static Dictionary<string, Color> _namedColors;
        internal static Dictionary<string, Color> NamedColors
        {
            get
            {
                if (null == _namedColors)
                {
                    _namedColors = new Dictionary<string, Color>();
                    foreach (PropertyInfo pi in typeof(Colors).GetProperties())
                        _namedColors[pi.Name] = (Color)pi.GetValue(null, null);
                }
                return _namedColors;
            }
        }

        static public bool IsNamedColor(CwColor cwColor)
        {
            var color = CwColorConverter.Convert(cwColor);
            // Compared by value, so any colour equal to a named one counts, whatever its source.
            if (CwSystemColors.NamedColors.Values.Contains(color))
                return true;

            return false;
        }

        /// <summary>
        /// Holds only the SystemColors properties whose value is a Color. They are captured on
        /// first access, so later system colour changes are not in the table.
        /// </summary>
        private static Dictionary<string, Color> _knownColors;
        internal static Dictionary<string, Color> KnownColors
        {
            get
            {
                if (null == _knownColors)
                {
                    _knownColors = new Dictionary<string, Color>();
                    foreach (PropertyInfo pi in typeof(SystemColors).GetProperties())
                    {
                        if (pi.GetValue(null, null) is Color)
                            _knownColors[pi.Name] = (Color)pi.GetValue(null, null);
                    }
                }
                return _knownColors;
            }
        }

        static public bool IsKnownColor(CwColor cwColor)
        {
            var color = CwColorConverter.Convert(cwColor);
            if (CwSystemColors.KnownColors.Values.Contains(color))
                return true;

            return false;
        }

        public string GetDefinedColorName(CwColor cwColor)
        {
            Color color = CwColorConverter.Convert(cwColor);

            // Colors names are searched first; the first matching entry wins. The result is empty
            // when neither table holds the colour.
            foreach (var item in CwSystemColors.NamedColors)
            {
                if (item.Value == color)
                    return item.Key;
            }

            foreach (var item in CwSystemColors.KnownColors)
            {
                if (item.Value == color)
                    return item.Key;
            }

            return string.Empty;
        }

        public string ConvertToString(CwColor c)
        {
            // A default CwColor is written as empty text, which is how ConvertToColor reads empty
            // text.
            if (c == new CwColor())
                return string.Empty;

            // System colour names are written bare and named colours in quotes; ConvertToColor
            // reads both. Because GetDefinedColorName searches Colors first, a value found in both
            // tables is written with its Colors name and no quotes.
            if (CwSystemColors.IsKnownColor(c))
                return GetDefinedColorName(c);

            if (CwSystemColors.IsNamedColor(c))
                return "'" + GetDefinedColorName(c) + "'";

            CultureInfo ci = CultureInfo.CurrentCulture;
            string separator = ci.TextInfo.ListSeparator + " ";
            TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
            string[] strArray;
            int index = 0;

            // Under en-US, A 255, R 255, G 128, B 0 gives "255, 128, 0", and the same colour with
            // A 128 gives "128, 255, 128, 0".
            if (c.A < 255) //don`t write alpha channel if color is opaque
            {
                strArray = new string[4];
                strArray[index++] = intConverter.ConvertToString(c.A);
            }
            else
                strArray = new string[3];

            strArray[index++] = intConverter.ConvertToString(c.R);
            strArray[index++] = intConverter.ConvertToString(c.G);
            strArray[index++] = intConverter.ConvertToString(c.B);

            return string.Join(separator, strArray);
        }
    }
}
