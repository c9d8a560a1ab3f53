/*
 * Stack<T> helpers: a peek that gives null on an empty stack, and pushing many values in sequence
 * order, so [1,2,3] leaves 3 on top.
 */
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class StackExtensions
{
	[Pure]
	public static T? PeekOrNull<T>(this Stack<T> stack) where T : class
	{
		ThrowIf.Argument.IsNull(stack,nameof(stack));
		
		if (0 >= stack.Count)
			return null;

		return stack.Peek();
	}

	public static void PushRange<T>(this Stack<T> stack, IEnumerable<T> values)
	{
		ThrowIf.Argument.IsNull(values,nameof(values));
		
		foreach (var value in values)
			stack.Push(value);
	}
}
