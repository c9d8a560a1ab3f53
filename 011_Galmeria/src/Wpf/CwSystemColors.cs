/*
 * Converts between colours and text, and exposes some current system colours as CwColor. Parsing
 * tries, in order, a Colors or SystemColors property name, a quoted name, a hex literal, then
 * integers split by the culture's list separator. Anything left unhandled throws
 * ArgumentException. Formatting gives empty text for the default colour, a bare or quoted defined
 * name, or joined channel numbers. Name lookups rely on two lazily built static dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Galmeria.Kit;
using Galmeria.Utils;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using Color = System.Windows.Media.Color;
using SystemColors = System.Windows.SystemColors;

namespace Galmeria.Wpf
{
	[CwSingletone(Iface = typeof(ICwSystemColors))]
	public class CwSystemColors : ICwSystemColors
	{
		/// <summary>
		/// Each getter reads SystemColors on every access instead of caching.
		/// </summary>
		public CwColor ControlTextBrushColor
		{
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
		/// Looks a name up among Colors properties first, then SystemColors, matching
		/// case-sensitively. A SystemColors match counts only when its value is a Color, so a brush
		/// property such as ControlTextBrush returns false.
		/// </summary>
		private bool GetNamedColor(string colorName, out CwColor cwColor)
		{
			object value = null;
			cwColor = new CwColor();
			// first look in the colors class for a matching name
			PropertyInfo[] objPropertyInfo = typeof(Colors).GetProperties();

			foreach (var property in objPropertyInfo)
			{
				if (property.Name == colorName)
				{
					value = property.GetValue(null, null);
					break;
				}
			}
			if (value != null && value is Color)
			{
				cwColor = CwColorConverter.Convert((Color)value);
				return true;
			}

			objPropertyInfo = typeof(SystemColors).GetProperties();

			foreach (var property in objPropertyInfo)
			{
				if (property.Name == colorName)
				{
					value = property.GetValue(null, null);
					break;
				}
			}
			if (value != null && value is Color)
			{
				cwColor = CwColorConverter.Convert((Color)value);
				return true;
			}

			return false;
		}

		private static List<Color> GetNamedColors()
		{
			var objPropertyInfo = typeof (Colors).GetProperties();
			var colors = new List<Color>();
			foreach (var property in objPropertyInfo)
			{
				colors.Add((Color)property.GetValue(null, null));
			}

			return colors;

		}

		public CwColor ConvertToColor(string strValue)
		{

			CwColor result = default(CwColor);

			// Null, empty and all-space input return the default colour, matching
			// ConvertToString's empty output for that value.
			if (String.IsNullOrEmpty(strValue))
				return result;

			string s = strValue.Trim();

			if (s.Length == 0)
				return result;

			bool handled = GetNamedColor(s, out result);

			if (!handled)
			{
				CultureInfo culture = CultureInfo.CurrentCulture;
				// Only the first character of the separator is used, e.g. ',' in en-US. Text
				// containing it skips the quoted and hex forms.
				char listSep = culture.TextInfo.ListSeparator[0];
				var cvt = TypeDescriptor.GetConverter(typeof (int));

				if (s.IndexOf(listSep) == -1)
				{
					// A matching pair of quotes marks a name, so 'Red' looks up Red. If that
					// lookup fails, handled stays false and the text goes on to the integer-list
					// parse.
					if (s.Length >= 2
						&& (s[0] == '\'' || s[0] == '"')
						&& s[0] == s[s.Length - 1])
					{
						string subStr = s.Substring(1, s.Length - 2);
						handled = GetNamedColor(subStr, out result);
					}
					else
					{
						// Hex forms are recognised by prefix and length: #RRGGBB, #AARRGGBB, or
						// six digits after 0x or &h. For example, "#FF8000" parses to 0xFF8000.
						if ((s.Length == 7 && s[0] == '#') ||
						    (s.Length == 9 && s[0] == '#') ||
						    (s.Length == 8 && (s.StartsWith("0x") || s.StartsWith("0X"))) ||
						    (s.Length == 8 && (s.StartsWith("&h") || s.StartsWith("&H"))))
						{
							int drgb = (int)cvt.ConvertFromString(s);
							// Six hex digits carry no alpha: the colour is made opaque.
							if (s.Length != 9)
								drgb |= unchecked((int)0xFF000000);
							var bytes = BitConverter.GetBytes(drgb);
							byte R = bytes[3];
							byte G = bytes[2];
							byte B = bytes[1];
							byte A = bytes[0];
							result = new CwColor(R, G, B, A);
							handled = true;
						}
					}
				}
				if (!handled)
				{
					var strValues = s.Split(listSep);
					var intValues = new int[strValues.Length];
					for (int i = 0; i < intValues.Length; i++)
					{
						// A part the int converter cannot parse throws here, not as the
						// ArgumentException below.
						intValues[i] = (int)cvt.ConvertFromString(strValues[i]);
					}

					// Only one, three or four values are accepted; any other count ends in
					// ArgumentException. One value is split into bytes from the highest, so
					// 16711680 (0x00FF0000) gives 0, 255, 0, 0. Unchecked byte casts keep the low
					// eight bits, so 300 becomes 44.
					switch (intValues.Length)
					{
						case 1:
							result = new CwColor((byte)((intValues[0] & 0xFF000000) >> 24),
												  (byte)((intValues[0] & 0x00FF0000) >> 16),
												  (byte)((intValues[0] & 0x0000FF00) >> 8),
												  (byte)((intValues[0] & 0x000000FF) >> 0));
							handled = true;
							break;
						case 3:
							result = new CwColor((byte)intValues[0], (byte)intValues[1], (byte)intValues[2]);
							handled = true;
							break;
						case 4:
							result = new CwColor((byte)intValues[0], (byte)intValues[1], (byte)intValues[2], (byte)intValues[3]);
							handled = true;
							break;
					}
				}
			}


			if (!handled)
			{
				throw new ArgumentException("Can't convert string to color");
			}

			return result;
		}

		/// <summary>
		/// Built on first access from every Colors property, keyed by property name, then reused.
		/// </summary>
		private static Dictionary<string, Color> _namedColors;
		internal static Dictionary<string, Color> NamedColors
		{
			get
			{
				if (_namedColors == null)
				{
					_namedColors = new Dictionary<string, Color>();
					var objPropertyInfo = typeof(Colors).GetProperties();
					foreach (var property in objPropertyInfo)
					{
						_namedColors[property.Name] = (Color)property.GetValue(null, null);
					}
				}
				return _namedColors;
			}
		}
		public static bool IsNamedColor(CwColor cwColor)
		{
			var color = CwColorConverter.Convert(cwColor);
			if (NamedColors.Values.Contains(color))
				return true;
			return false;
		}


		static Dictionary<string, Color> _knownColors;

		/// <summary>
		/// Like NamedColors, but built from SystemColors, keeping only Color-valued properties.
		/// </summary>
		internal static Dictionary<string, Color> KnownColors
		{
			get
			{
				if (_knownColors == null)
				{
					_knownColors = new Dictionary<string, Color>();
					var objPropertyInfo = typeof(SystemColors).GetProperties();
					foreach (var property in objPropertyInfo)
					{
						var value = property.GetValue(null, null);
						if (value is Color)
							_knownColors[property.Name] = (Color)property.GetValue(null, null);
					}
				}
				return _knownColors;
			}
		}

		public static bool IsKnownColor(CwColor cwColor)
		{
			var color = CwColorConverter.Convert(cwColor);
			if (KnownColors.Values.Contains(color))
				return true;
			return false;
		}

		/// <summary>
		/// Searches Colors before SystemColors and returns the first equal value in enumeration
		/// order. A value shared by several names yields just one of them, and empty means no
		/// match.
		/// </summary>
		public string GetDefinedColorName(CwColor cwColor)
		{
			var color = CwColorConverter.Convert(cwColor);

			foreach (KeyValuePair<string, Color> pair in NamedColors)
			{
				if (pair.Value == color)
					return pair.Key;
			}

			foreach (KeyValuePair<string, Color> pair in KnownColors)
			{
				if (pair.Value == color)
					return pair.Key;
			}


			return String.Empty;
		}

		public string ConvertToString(CwColor c)
		{
			if (c == default(CwColor))
				return String.Empty;

			// A colour found in both sets passes this check, but GetDefinedColorName searches
			// Colors first, so it gets its Colors name unquoted.
			if (IsKnownColor(c))
				return GetDefinedColorName(c);

			if (IsNamedColor(c))
				return "'" + GetDefinedColorName(c) + "'";

			// Alpha is written first, and only when below 255. In en-US, an opaque colour gives
			// "10, 20, 30" and one with alpha 128 gives "128, 10, 20, 30".
			CultureInfo culture = CultureInfo.CurrentCulture;
			string sep = culture.TextInfo.ListSeparator + " ";
			var cvt = TypeDescriptor.GetConverter(typeof (int));
			string[] strValues;
			int count = 0;
			if (c.A < 255)
			{
				strValues = new string[4];
				strValues[count++] = cvt.ConvertToString(c.A);
			}
			else
			{
				strValues = new string[3];
			}
			strValues[count++] = cvt.ConvertToString(c.R);
			strValues[count++] = cvt.ConvertToString(c.G);
			strValues[count++] = cvt.ConvertToString(c.B);

			return String.Join(sep, strValues);
		}
	}
}
