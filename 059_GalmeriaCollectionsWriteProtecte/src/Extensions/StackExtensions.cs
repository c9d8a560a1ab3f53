/*
 * Pushes a ReadOnlyList onto a Stack in either order, after rejecting an uninitialized list and a
 * null stack.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Collections.WriteProtected.Extensions;

public static class StackExtensions
{
    public static void PushRange<T>(this Stack<T> stack, ReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid);
        Guard.ThrowIf.Argument.IsNull(stack);
        foreach (var elem in list)
            stack.Push(elem);
    }

    public static void PushReversedRange<T>(this Stack<T> stack, ReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(list.IsValid);
        Guard.ThrowIf.Argument.IsNull(stack);
        // Walking from the end leaves list[0] on top: for [1, 2, 3], Pop returns 1, whereas
        // PushRange would leave 3 on top.
        for (var i = list.Count -1; i >= 0; i--)
            stack.Push(list[i]);
    }
}
