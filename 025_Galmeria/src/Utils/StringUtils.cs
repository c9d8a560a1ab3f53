/*
 * Joins category path segments with backslashes and skips null or empty segments. It also gives a
 * case-insensitive equality check and a join with any separator. The fixed-arity overloads chain
 * the private StringBuilder helper, which adds a backslash only once the builder already holds
 * text.
 */
using System.Linq;
using System.Text;
using Guard;

namespace Galmeria.Utils
{
	/// <summary>
	/// Класс облегчающий работу с текстовыми строками
	/// </summary>
	public static class StringUtils
	{
		/// <summary>
		///  Метод проверяет строки на равенство без учёта регистра
		/// </summary>
		/// <param name="str1">Первая строка</param>
		/// <param name="str2">Вторая строка</param>
		public static bool IsEqualNoCase(string str1, string str2)
		{
			// Culture-sensitive comparison that ignores case; two nulls count as equal.
			return string.Compare(str1, str2, true) == 0;
		}

		public static string CombineCategory(string first)
		{
			return string.IsNullOrEmpty(first)
				? string.Empty
				: first;
		}

		public static string CombineCategory(string first, string second)
		{
			// A StringBuilder built from null starts empty, so a null first segment drops out.
			// (null, "b") gives "b", while ("a", "b") gives "a\b".
			return CombineCategory(new StringBuilder(first), second).ToString();
		}

		public static string CombineCategory(string first, string second, string third)
		{
			return CombineCategory(CombineCategory(new StringBuilder(first), second), third).ToString();
		}

		public static string CombineCategory(string first, string second, string third, string fourth)
		{
			return CombineCategory(CombineCategory(CombineCategory(new StringBuilder(first), second), third), fourth).ToString();
		}

		/// <summary>
		/// Adds the separator only after an item has already been appended. ("", "x", null, "y")
		/// gives "x\y".
		/// </summary>
		public static string CombineCategory(params string[] strings)
		{
			var stringBuilder = new StringBuilder();

			var first = true;
			foreach (string item in strings)
			{
				if (string.IsNullOrEmpty(item))
				{
					continue;
				}

				if (!first)
				{
					stringBuilder.Append('\\');
				}
				else
				{
					first = false;
				}

				stringBuilder.Append(item);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Объединяет коллекцию строк, создавая единую строку, с использованием выбранного разделителя между строками. 
		/// Также игнорируются пустые строки
		/// </summary>
		public static string CombineStringsWithSeparator(System.Collections.Generic.IEnumerable<string> strings, string separator)
		{
			ThrowIf.Argument.IsNull(separator, nameof(separator));
			ThrowIf.Argument.IsNull(strings, nameof(strings));

			var result = string.Empty;
			foreach (var str in strings)
			{
				if (string.IsNullOrEmpty(str))
					continue;
				// An empty result means nothing has been kept yet, and empty items are skipped. So
				// the first kept item gets no separator: ("a", "", "b") with ", " gives "a, b".
				result = result == string.Empty ? str : result + separator + str;
			}

			return result;
		}

		/// <summary>
		/// Returns the same builder it was given, which lets the overloads nest their calls.
		/// </summary>
		private static StringBuilder CombineCategory(StringBuilder first, string second)
		{
			if (string.IsNullOrEmpty(second))
			{
				return first;
			}

			if (first.Length > 0)
			{
				first.Append('\\');
			}

			first.Append(second);
			return first;
		}
	}
}
