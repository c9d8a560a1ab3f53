/*
 * Stores newValue through the reference and calls OnCategoryChanged only when the value changes.
 * Two nulls count as equal, a null and a non-null differ, and other pairs are compared with
 * Equals.
 */
using System;

namespace Galmeria.Studio
{
	public class CategoryUtils
	{
		public static void SetCategoryChangedValue<T>(ref T valRef, T newValue, ICategoryUtilsProvider obj)
		{
			bool newValIsNull = true;

			if (valRef != null && newValue != null)
			{
				newValIsNull = valRef.Equals(newValue);
			}
			else if (valRef != null || newValue != null)
			{
				newValIsNull = false;
			}

			if (newValIsNull == false)
			{
				valRef = newValue;
				obj.OnCategoryChanged();
			}
		}
	}
}
