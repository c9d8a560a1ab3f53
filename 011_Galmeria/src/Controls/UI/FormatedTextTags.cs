/*
 * Holds the bold tag name and its opening and closing markup strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Galmeria.Controls.UI
{
	public static class FormatedTextTags
	{
		public const string Bold = "Bold";
		public const string BoldOpen = "<" + Bold + ">";
		public const string BoldClose = "</" + Bold + ">";

	}
}
