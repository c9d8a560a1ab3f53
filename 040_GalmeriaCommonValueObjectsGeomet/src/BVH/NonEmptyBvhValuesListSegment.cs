/*
 * Window of Count items starting at an offset into a list that all segments of one build share, so
 * splitting copies nothing and Swap reorders the shared list itself. The public constructor
 * rejects a null or empty list, and SplitAt takes only split points that leave both halves
 * non-empty.
 */
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Geometry.BVH;

internal readonly struct NonEmptyBvhValuesListSegment<T>
{
    private readonly List<BvhUntypedValue<T>> _list;
    private readonly int _start;

    public readonly int Count;

    private NonEmptyBvhValuesListSegment(List<BvhUntypedValue<T>> list, int start, int count)
    {
        _list = list;
        _start = start;
        Count = count;
    }

    public NonEmptyBvhValuesListSegment(List<BvhUntypedValue<T>> list)
    {
        Guard.ThrowIf.Argument.IsNullOrEmpty(list);
        _list = list;
        _start = 0;
        Count = list.Count;
    }

    public (NonEmptyBvhValuesListSegment<T> Left, NonEmptyBvhValuesListSegment<T> Right) SplitAt(int splitIndex)
    {
        // Example: a segment at start 4 with Count 5, split at 2, gives list items 4 to 5 and 6 to
        // 8.
        Guard.ThrowIf.Argument.OutOfRange(splitIndex, 1, Count - 1);

        return (
            new NonEmptyBvhValuesListSegment<T>(_list, _start, splitIndex),
            new NonEmptyBvhValuesListSegment<T>(_list, _start + splitIndex, Count - (splitIndex))
        );
    }

    public BvhUntypedValue<T> this[int index]
    {
        get
        {
            // Indexes are relative to the segment start.
            Guard.ThrowIf.Argument.OutOfRange(index, 0, Count - 1);
            return _list[_start + index];
        }
    }

    public void Swap(int firstIndex, int secondIndex)
    {
        Guard.ThrowIf.Argument.OutOfRange(firstIndex, 0, Count - 1);
        Guard.ThrowIf.Argument.OutOfRange(secondIndex, 0, Count - 1);

        _list.Swap(_start + firstIndex, _start + secondIndex);
    }
}
