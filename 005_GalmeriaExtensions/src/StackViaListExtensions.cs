using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

/// <summary>
/// <p>
/// Stack implementation via List container.
/// </p>
/// <p>
/// Motivation: https://stackoverflow.com/a/29021180
/// <ul>
/// <list type="bullet"> Pros:
/// <item> No additional container, 'clean' code </item>
/// </list>
/// <list type="bullet"> Cons:
/// <item> So, it's up to developer to decide </item>
/// </list>
/// </ul>
/// </p>
/// </summary>
[PublicAPI]
public static class StackViaListExtensions
{
	/// <summary>
	/// Treats the end of the list as the top, so push and pop run without shifting elements.
	/// </summary>
	public static T Pop<T>(this List<T> list)
	{
		ThrowIf.Argument.IsNullOrEmpty(list,nameof(list));
		
		var index = list.Count - 1;
		var result = list[index];
		list.RemoveAt(index);
		return result;
	}

	[Pure]
	public static T Peek<T>(this List<T> list)
	{
		ThrowIf.Argument.IsNullOrEmpty(list,nameof(list));
		return list[^1];
	}
	
	[Pure]
	public static T Top<T>(this List<T> list) => list.Peek();

	public static void Push<T>(this List<T> list, T newOne)
	{
		ThrowIf.Argument.IsNull(list, nameof(list));
		list.Add(newOne);
	}
}
