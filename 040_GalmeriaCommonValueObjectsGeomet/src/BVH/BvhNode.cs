/*
 * Tree node that is a leaf when it holds a value, and otherwise an inner node with two children
 * whose box is their union. The child setters point each child's Parent at this node, so upward
 * links change only through them or through ResetParent. Both InvalidateBoundingBox overloads
 * report whether the box changed, so callers can stop refreshing ancestors early.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Common.ValueObjects.Geometry.BVH;

internal sealed class BvhNode<T>
{
    /// <summary>
    /// Leaf status comes only from this field: a default Optional has HasValue false, so nodes made
    /// by the parameterless constructor are inner nodes until Value is set.
    /// </summary>
    private Optional _value;
    private BvhNode<T>? _firstChild;
    private BvhNode<T>? _secondChild;

    internal UntypedBoundingBox BoundingBox;

    /// <summary>
    /// The property setters link both children back to this node.
    /// </summary>
    internal BvhNode(BvhNode<T> firstChild, BvhNode<T> secondChild)
    {
        Guard.ThrowIf.Argument.IsNull(secondChild);
        Guard.ThrowIf.Argument.IsNull(firstChild);

        FirstChild = firstChild;
        SecondChild = secondChild;
        BoundingBox = firstChild.BoundingBox.Add(secondChild.BoundingBox);
    }

    internal BvhNode(T value, in UntypedBoundingBox boundingBox)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        _value = value;
        BoundingBox = boundingBox;
    }

    internal BvhNode() { }

    /// <summary>
    /// When false, the compiler treats both children as non-null; this holds only while every
    /// valueless node has both children assigned.
    /// </summary>
    [MemberNotNullWhen(false, nameof(FirstChild), nameof(SecondChild))]
    internal bool IsLeaf
    {
        [MemberNotNullWhen(false, nameof(FirstChild), nameof(SecondChild))]
        get => _value.HasValue;
    }

    /// <summary>
    /// On an inner node the getter yields default(T); assigning turns the node into a leaf through
    /// the implicit Optional conversion.
    /// </summary>
    internal T Value
    {
        get => _value.Value;
        set => _value = value;
    }

    internal BvhNode<T>? Parent
    {
        get;
        private set;
    }

    internal BvhNode<T>? FirstChild
    {
        get => _firstChild;
        set
        {
            _firstChild = value;
            if (_firstChild != null)
            {
                _firstChild.Parent = this;
            }
        }
    }

    internal BvhNode<T>? SecondChild
    {
        get => _secondChild;
        set
        {
            _secondChild = value;
            if (_secondChild != null)
            {
                _secondChild.Parent = this;
            }
        }
    }

    internal void ResetParent()
    {
        Parent = null;
    }

    /// <summary>
    /// Children are matched by reference, and a node that is neither child throws.
    /// </summary>
    internal BvhNode<T> GetAnotherChild(BvhNode<T> child)
    {
        Guard.ThrowIf.Argument.IsNull(child);
        Guard.ThrowIf.Precondition.Failed(!IsLeaf, "Leaf node does not have children");

        if (child == FirstChild)
        {
            return SecondChild;
        }

        if (child == SecondChild)
        {
            return FirstChild;
        }

        throw new InvalidOperationException("Unknown child");
    }

    /// <summary>
    /// Assigning through the setter also points newChild.Parent at this node.
    /// </summary>
    internal void ReplaceChild(BvhNode<T> oldChild, BvhNode<T> newChild)
    {
        Guard.ThrowIf.Argument.IsNull(newChild);
        Guard.ThrowIf.Argument.IsNull(oldChild);
        Guard.ThrowIf.Precondition.Failed(!IsLeaf, "Leaf node does not have children");

        if (oldChild == FirstChild)
        {
            FirstChild = newChild;
        }
        else if (oldChild == SecondChild)
        {
            SecondChild = newChild;
        }
        else
        {
            throw new InvalidOperationException("Unknown child");
        }
    }

    /// <summary>
    /// Recomputes the union of the children and returns true only if it differs; leaves return
    /// false and stay unchanged.
    /// </summary>
    internal bool InvalidateBoundingBox()
    {
        if (IsLeaf)
        {
            return false;
        }

        var oldBox = BoundingBox;
        BoundingBox = FirstChild.BoundingBox.Add(SecondChild.BoundingBox);

        return !oldBox.Equals(BoundingBox);
    }

    /// <summary>
    /// Sets a leaf's box directly; it returns false and keeps the box when the new one is equal.
    /// </summary>
    internal bool InvalidateBoundingBox(in UntypedBoundingBox newBoundingBox)
    {
        if (BoundingBox.Equals(newBoundingBox))
        {
            return false;
        }

        BoundingBox = newBoundingBox;
        return true;
    }

    private readonly struct Optional
    {
        public readonly T Value;
        public readonly bool HasValue;

        private Optional(T value)
        {
            Value = value;
            HasValue = true;
        }

        public static implicit operator Optional(T value)
        {
            return new Optional(value);
        }
    }
}
