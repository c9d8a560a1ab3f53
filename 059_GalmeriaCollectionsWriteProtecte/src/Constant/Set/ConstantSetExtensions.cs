/*
 * Builds a ConstantSet by passing each source item through a selector into a set builder and then
 * turning the builder into the constant set. The identity overload and the ReadOnlyList overload
 * both lead into the selector overload, so all three share one fill path.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Collections.WriteProtected.Constant.Set
{
	/// <summary>
	/// Conversions to <see cref="ConstantSet{T}" /> (model: 004's ConstantSet.cs).
	/// </summary>
	public static class ConstantSetExtensions
	{
		public static ConstantSet<T> ToConstantSet<T>(this IEnumerable<T> items) =>
			items.ToConstantSet(item => item);

		public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(
			this IEnumerable<TSource> items,
			Func<TSource, TElement> elementSelector)
		{
			Guard.ThrowIf.Argument.IsNull(items, nameof(items));
			Guard.ThrowIf.Argument.IsNull(elementSelector, nameof(elementSelector));

			// The builder is presized when the count is available without enumerating; otherwise
			// it starts at the builder's default capacity.
			var builder =
				items.TryGetNonEnumeratedCount(out var count)
					? ConstantSet.CreateBuilder<TElement>(count)
					: ConstantSet.CreateBuilder<TElement>();

			// Indexed lists are walked by position, with no enumerator; any other sequence is
			// enumerated exactly once.
			if (items is IReadOnlyList<TSource> list)
			{
				for (var i = 0; i < list.Count; i++)
				{
					builder.Add(elementSelector(list[i]));
				}
			}
			else
			{
				foreach (var item in items)
				{
					builder.Add(elementSelector(item));
				}
			}

			return builder.MoveToConstant();
		}

		/// <summary>
		/// ReadOnlyList is a ref struct and cannot pass as IEnumerable, so it goes through its list.
		/// </summary>
		public static ConstantSet<TElement> ToConstantSet<TSource, TElement>(
			this ReadOnlyList<TSource> items,
			Func<TSource, TElement> elementSelector)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));

			return items.AsReadOnly().ToConstantSet(elementSelector);
		}
	}
}
