/*
 * Compares strings in natural order, so digit runs compare by numeric value and "item2" sorts
 * before "item10". StringNumberComparer exposes the same rule as an IComparer<string>.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Galmeria.Utils
{
	public sealed class StringNumberComparer : System.Collections.Generic.IComparer<String>
	{
		public int Compare(string x, string y)
		{
			return StringNumberCompareHelper.Compare(x, y);
		}
	}
	public static class StringNumberCompareHelper
	{
		public static int Compare(string str1, string str2)
		{
			if (str1 == str2)
				return 0;
			// A null string sorts after any non-null one.
			if (str1 == null)
				return 1;
			if (str2 == null)
				return -1;
			// Splits the string into alternating digit and non-digit runs, so "a10b" becomes "a",
			// "10" and "b".
			string[] parts1 = Regex.Matches(str1, "(\\d+|[^0-9]+)").Cast<Match>().Select(match => match.Value).ToArray();
			string[] parts2 = Regex.Matches(str2, "(\\d+|[^0-9]+)").Cast<Match>().Select(match => match.Value).ToArray();
			int length = Math.Min(parts1.Length, parts2.Length);
			for (int index = 0; index < length; ++index)
			{
				int number1;
				int number2;
				// At the same position, a numeric run sorts before a text run. A digit run too
				// long for int fails TryParse and is compared as ordinal text.
				if (int.TryParse(parts1[index], out number1))
				{
					if (!int.TryParse(parts2[index], out number2))
						return -1;
					int numberResult = number1.CompareTo(number2);
					if (numberResult != 0)
						return numberResult;
				}
				else
				{
					if (int.TryParse(parts2[index], out number2))
						return 1;
					int textResult = string.Compare(parts1[index], parts2[index], StringComparison.Ordinal);
					if (textResult != 0)
						return textResult;
				}
			}
			// When all shared runs tie, the string with fewer runs sorts first.
			if (parts1.Length != parts2.Length)
				return parts1.Length.CompareTo(parts2.Length);
			else
				return 0;
		}
	}
}
