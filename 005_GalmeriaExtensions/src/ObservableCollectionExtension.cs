/*
 * Inserts an item into an ObservableCollection, returning true; if a matching item already exists,
 * it moves that item instead and returns false.
 */
using System.Collections.ObjectModel;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class ObservableCollectionExtension
{
	public static bool InsertOrMoveIfContains<T>(
	    this ObservableCollection<T> source,
		int                          insertionIndex,
		T                            item,
		Func<T, bool>?                compareFunction = null)
	{
		ThrowIf.Argument.IsNull(source, nameof(source));

		var realCompareFunction = compareFunction ?? (other => item!.Equals(other));
		if (source.All(i => !realCompareFunction(i)))
		{
			source.Insert(insertionIndex, item);
			return true;
		}

		var realInsertIndex = source.TakeWhile(i => !realCompareFunction(i)).Count();
		// The target drops by one when moving forward, because removal shifts later items: b at 1
		// in [a,b,c,d] with index 3 moves to 2, giving [a,c,b,d].
		source.Move(realInsertIndex, insertionIndex > realInsertIndex ? insertionIndex - 1 : insertionIndex);

		return false;
	}
}
