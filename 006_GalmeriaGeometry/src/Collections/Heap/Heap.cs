namespace Galmeria.Collections.Heap;

/// <summary>
/// Binary heap of values keyed by a double; the dominating item is the one with the smallest key
/// (<see cref="MinHeap{T}"/>) or the largest key (<see cref="MaxHeap{T}"/>).
/// </summary>
[PublicAPI]
public abstract class Heap<T>
{
    private readonly List<KeyValuePair<double, T>> _items = new();

    public int Size => _items.Count;

    /// <summary>
    /// True when the first key must stay above the second one.
    /// </summary>
    protected abstract bool Dominates(double first, double second);

    public void Add(double key, T value)
    {
        _items.Add(new KeyValuePair<double, T>(key, value));
        var index = _items.Count - 1;
        while (index > 0)
        {
            var parent = (index - 1) / 2;
            if (!Dominates(_items[index].Key, _items[parent].Key))
            {
                break;
            }

            Swap(index, parent);
            index = parent;
        }
    }

    [Pure]
    public T GetDominating()
    {
        ThrowIf.Precondition.Failed(_items.Count > 0, "The heap is empty.");
        return _items[0].Value;
    }

    public T ExtractDominating()
    {
        var dominating = GetDominating();
        _items[0] = _items[_items.Count - 1];
        _items.RemoveAt(_items.Count - 1);
        var index = 0;
        while (true)
        {
            var left = 2 * index + 1;
            var right = left + 1;
            var top = index;
            if (left < _items.Count && Dominates(_items[left].Key, _items[top].Key))
            {
                top = left;
            }

            if (right < _items.Count && Dominates(_items[right].Key, _items[top].Key))
            {
                top = right;
            }

            if (top == index)
            {
                return dominating;
            }

            Swap(index, top);
            index = top;
        }
    }

    private void Swap(int first, int second)
    {
        (_items[first], _items[second]) = (_items[second], _items[first]);
    }
}

/// <summary>
/// Heap whose dominating item has the smallest key.
/// </summary>
[PublicAPI]
public sealed class MinHeap<T> : Heap<T>
{
    protected override bool Dominates(double first, double second) => first < second;
}

/// <summary>
/// Heap whose dominating item has the largest key.
/// </summary>
[PublicAPI]
public sealed class MaxHeap<T> : Heap<T>
{
    protected override bool Dominates(double first, double second) => first > second;
}
