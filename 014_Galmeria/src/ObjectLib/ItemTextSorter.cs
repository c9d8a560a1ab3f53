using System;
using System.Collections.Generic;

namespace Galmeria.Studio.Tree
{
	/// <summary>
	/// Orders tree items by their Text, as the tree shows them (culture-aware, case-insensitive).
	/// </summary>
	public class ItemTextSorter<T> : IComparer<T> where T : IItem
	{
		public int Compare(T x, T y)
		{
			return string.Compare(x == null ? null : x.Text, y == null ? null : y.Text, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
