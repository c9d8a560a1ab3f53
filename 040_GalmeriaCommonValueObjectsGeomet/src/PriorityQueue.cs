/*
 * Provides the helpers for spatial code: a priority queue kept as a list sorted by ascending
 * priority, a three-component double position in meters, and an axis-aligned box built from two
 * such positions. Positions and boxes convert to and from Position3D and BoundingBox3D through the
 * meter conversions. Every per-axis operation picks X, Y or Z by a dimension index 0, 1 or 2 and
 * throws for any other value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Geometry;

/// <summary>
/// Entries stay ordered by ascending priority at all times, so an enqueue costs a binary search
/// plus a list insert that shifts later entries, and the largest priority is always the last
/// element.
/// </summary>
internal sealed class PriorityQueue<TItem>
{
    private readonly List<ItemPriority> _queue;

    internal PriorityQueue(int capacity = 0)
    {
        Guard.ThrowIf.Argument.Negative(capacity);

        this._queue = new List<ItemPriority>(capacity);
    }


    internal int Count => this._queue.Count;

    internal void Clear() => this._queue.Clear();

    internal void Enqueue(TItem item, double priority)
    {
        var itemPriority = new ItemPriority(item, priority);
        // A new entry whose priority equals an existing one goes to whatever matching index
        // BinarySearch returns, so the relative order of equal priorities is not defined.
        var index = this.FindInsertionIndex(itemPriority);
        if (index >= this._queue.Count)
        {
            this._queue.Add(itemPriority);
            return;
        }

        this._queue.Insert(index, itemPriority);
    }

    internal TItem Dequeue() => this._queue.Pop().Item;

    /// <summary>
    /// This is a lazy projection over the live list in ascending priority order, so enqueuing or
    /// clearing while it is being enumerated makes the list enumerator throw.
    /// </summary>
    internal IEnumerable<TItem> GetOrderedItems() => this._queue.Select(static t => t.Item);

    /// <summary>
    /// Reads the last entry, which holds the largest priority because of the ascending order: after
    /// enqueuing priorities 3, 1 and 2 the list is [1, 2, 3] and this returns 3.
    /// </summary>
    internal double GetHighestPriority()
    {
        Guard.ThrowIf.Field.IsNullOrEmpty(this._queue);

        return this._queue[^1].Priority;
    }

    private int FindInsertionIndex(in ItemPriority item)
    {
        var index = this._queue.BinarySearch(item, Comparer);
        // A negative BinarySearch result is the complement of the first larger entry's index. For
        // [1, 3] and priority 2 it returns ~1, which becomes 1 and places 2 between them.
        return index < 0 ? ~index : index;
    }

    private static readonly ItemPriorityComparer Comparer = new();

    private readonly record struct ItemPriority(TItem Item, double Priority);

    private sealed class ItemPriorityComparer : IComparer<ItemPriority>
    {
        /// <summary>
        /// Only the priority is compared. double.CompareTo orders NaN below every number, so NaN
        /// priorities sort to the front.
        /// </summary>
        public int Compare(ItemPriority x, ItemPriority y) => x.Priority.CompareTo(y.Priority);
    }
}

internal readonly struct UntypedPosition : IEquatable<UntypedPosition>
{
    internal static readonly UntypedPosition MinPosition = new UntypedPosition(double.MinValue, double.MinValue, double.MinValue);
    internal static readonly UntypedPosition MaxPosition = new UntypedPosition(double.MaxValue, double.MaxValue, double.MaxValue);

    internal readonly double X;
    internal readonly double Y;
    internal readonly double Z;

    /// <summary>
    /// Each component is converted to its value in meters, which is the counterpart of FromMeter in
    /// ToPosition3D.
    /// </summary>
    internal UntypedPosition(in Galmeria.Common.ValueObjects.Common.Position3D position)
    {
        X = Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(position.X);
        Y = Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(position.Y);
        Z = Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.ValueInMeter(position.Z);
    }

    internal UntypedPosition(double x, double y, double z)
    {
        this.X = x;
        this.Y = y;
        this.Z = z;
    }

    internal Galmeria.Common.ValueObjects.Common.Position3D ToPosition3D()
    {
        return new Galmeria.Common.ValueObjects.Common.Position3D(
            Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(X),
            Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(Y),
            Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Meter.FromMeter(Z));
    }

    // return zero if equal, less than zero if this is less than position, greater than zero if this is greater than position
    internal int Compare(in UntypedPosition position, int dimension) => dimension switch
    {
        0 => this.X.CompareTo(position.X),
        1 => this.Y.CompareTo(position.Y),
        2 => this.Z.CompareTo(position.Z),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, $"Dimension must be between 0 and 2 inclusive.")
    };

    /// <summary>
    /// Returns the squared Euclidean distance without a square root, which is enough for comparing
    /// distances; from (0,0,0) to (1,2,2) it gives 9.
    /// </summary>
    internal double DistanceSquare(in UntypedPosition position)
    {
        double dx = this.X - position.X;
        double dy = this.Y - position.Y;
        double dz = this.Z - position.Z;
        return ((dx * dx) + (dy * dy) + (dz * dz));
    }

    /// <summary>
    /// Returns a copy of this position with the component on the given axis taken from position and
    /// the other two kept.
    /// </summary>
    internal UntypedPosition ChangeComponent(in UntypedPosition position, int dimension) => dimension switch
    {
        0 => new UntypedPosition(position.X, this.Y, this.Z),
        1 => new UntypedPosition(this.X, position.Y, this.Z),
        2 => new UntypedPosition(this.X, this.Y, position.Z),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, $"Dimension must be between 0 and 2 inclusive.")
    };

    internal UntypedPosition ChangeComponent(double newComponent, int dimension) => dimension switch
    {
        0 => new UntypedPosition(newComponent, this.Y, this.Z),
        1 => new UntypedPosition(this.X, newComponent, this.Z),
        2 => new UntypedPosition(this.X, this.Y, newComponent),
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, $"Dimension must be between 0 and 2 inclusive.")
    };

    internal double At(int dimension) => dimension switch
    {
        0 => this.X,
        1 => this.Y,
        2 => this.Z,
        _ => throw new ArgumentOutOfRangeException(nameof(dimension), dimension, $"Dimension must be between 0 and 2 inclusive.")
    };

    /// <summary>
    /// Takes the minimum of each component separately, so the result may match neither input:
    /// (1,5,3) and (4,2,6) give (1,2,3).
    /// </summary>
    internal static UntypedPosition MinByAll(in UntypedPosition left, in UntypedPosition right) => new(
        Math.Min(left.X, right.X),
        Math.Min(left.Y, right.Y),
        Math.Min(left.Z, right.Z));

    internal static UntypedPosition MaxByAll(in UntypedPosition left, in UntypedPosition right) => new(
        Math.Max(left.X, right.X),
        Math.Max(left.Y, right.Y),
        Math.Max(left.Z, right.Z));

    /// <summary>
    /// double.Equals treats NaN as equal to NaN, unlike ==, so a position containing NaN equals
    /// itself and hashes consistently.
    /// </summary>
    public bool Equals(UntypedPosition other) => this.X.Equals(other.X) && this.Y.Equals(other.Y) && this.Z.Equals(other.Z);

    public override bool Equals(object? obj) => obj is UntypedPosition other && this.Equals(other);

    public override int GetHashCode() => HashCode.Combine(this.X, this.Y, this.Z);

    // custom toString
    public override string ToString() => $"({this.X}, {this.Y}, {this.Z})";
}

/// <summary>
/// An axis-aligned box given by its lowest and highest corners; the methods assume that Min is not
/// above Max on any axis.
/// </summary>
internal readonly struct UntypedBoundingBox : IEquatable<UntypedBoundingBox>
{
    internal readonly UntypedPosition Min;
    internal readonly UntypedPosition Max;

    internal UntypedBoundingBox(in UntypedPosition min, in UntypedPosition max)
    {
        this.Min = min;
        this.Max = max;
    }

    internal UntypedBoundingBox(in Galmeria.Common.ValueObjects.Common.BoundingBox3D boundingBox)
    {
        this.Min = new UntypedPosition(boundingBox.Min);
        this.Max = new UntypedPosition(boundingBox.Max);
    }

    /// <summary>
    /// Spans the full double range. Its Center is (0, 0, 0) because MinValue and MaxValue cancel,
    /// and its Volume is positive infinity because MaxValue minus MinValue overflows.
    /// </summary>
    internal static UntypedBoundingBox Infinite()
    {
        return new UntypedBoundingBox(UntypedPosition.MinPosition, UntypedPosition.MaxPosition);
    }

    internal Galmeria.Common.ValueObjects.Common.BoundingBox3D ToBoundingBox3D()
    {
        var min = this.Min.ToPosition3D();
        var max = this.Max.ToPosition3D();
        return new Galmeria.Common.ValueObjects.Common.BoundingBox3D(max, min);
    }

    internal UntypedPosition Center() => new((this.Min.X + this.Max.X) / 2, (this.Min.Y + this.Max.Y) / 2, (this.Min.Z + this.Max.Z) / 2);

    internal double Volume() => (this.Max.X - this.Min.X) * (this.Max.Y - this.Min.Y) * (this.Max.Z - this.Min.Z);

    /// <summary>
    /// Boxes that only touch on a face, edge or corner count as intersecting, because every check
    /// uses &gt;=.
    /// </summary>
    public bool Intersects(in UntypedBoundingBox boundingBox) => AllComponentsGreaterOrEqual(this.Max, boundingBox.Min) && AllComponentsGreaterOrEqual(boundingBox.Max, this.Min);

    /// <summary>
    /// True when the argument box lies within this box, boundaries included: with this box at
    /// [0,10] on every axis and the argument at [2,3], the result is true.
    /// </summary>
    public bool IsInside(in UntypedBoundingBox boundingBox) => AllComponentsGreaterOrEqual(boundingBox.Min, this.Min) && AllComponentsGreaterOrEqual(this.Max, boundingBox.Max);

    private static bool AllComponentsGreaterOrEqual(in UntypedPosition left, in UntypedPosition right) => left.X >= right.X && left.Y >= right.Y && left.Z >= right.Z;

    internal UntypedBoundingBox Add(in UntypedBoundingBox other)
    {
        var newMinimalPosition = UntypedPosition.MinByAll(this.Min, other.Min);
        var newMaximalPosition = UntypedPosition.MaxByAll(this.Max, other.Max);

        return new UntypedBoundingBox(newMinimalPosition, newMaximalPosition);
    }

    /// <summary>
    /// Moves one coordinate of the Min corner to the matching coordinate of newPosition and leaves
    /// Max as it is.
    /// </summary>
    internal UntypedBoundingBox ChangeMinPosition(in UntypedPosition newPosition, int dimension) => new(this.Min.ChangeComponent(newPosition, dimension), this.Max);

    internal UntypedBoundingBox ChangeMaxPosition(in UntypedPosition newPosition, int dimension) => new(this.Min, this.Max.ChangeComponent(newPosition, dimension));

    /// <summary>
    /// Clamps each coordinate into the box, which gives the box point nearest to toPosition; a
    /// point already inside comes back unchanged. Math.Clamp throws if a Min coordinate exceeds its
    /// Max.
    /// </summary>
    internal UntypedPosition GetClosestPoint(in UntypedPosition toPosition)
    {
        var x = Math.Clamp(toPosition.X, this.Min.X, this.Max.X);
        var y = Math.Clamp(toPosition.Y, this.Min.Y, this.Max.Y);
        var z = Math.Clamp(toPosition.Z, this.Min.Z, this.Max.Z);
        return new UntypedPosition(x, y, z);
    }

    public bool Equals(UntypedBoundingBox other) => this.Min.Equals(other.Min) && this.Max.Equals(other.Max);

    public override bool Equals(object? obj) => obj is UntypedBoundingBox other && this.Equals(other);

    public override int GetHashCode() => HashCode.Combine(this.Min, this.Max);

    public static bool operator ==(UntypedBoundingBox left, UntypedBoundingBox right) => left.Equals(right);

    public static bool operator !=(UntypedBoundingBox left, UntypedBoundingBox right) => !left.Equals(right);

    public override string ToString() => $"Min: {this.Min}, Max: {this.Max}";
}
