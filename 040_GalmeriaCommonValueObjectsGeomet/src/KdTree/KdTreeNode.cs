using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Common.ValueObjects.Geometry.KdTree;

/// <summary>
/// Represents a node in a k-dimensional tree (kd-tree) that associates a 3D position with a value.
/// </summary>
/// <remarks>
/// Each node contains one subtree that holds values smaller and one subtree that holds values bigger than the node value.
/// Thus, if one descends a Kd tree to the left and the other to the right, one can determine the enclosing regions.
/// </remarks>
/// <typeparam name="TValue">The type of the value associated with the node.</typeparam>
public sealed class KdTreeNode<TValue>
{
    internal KdTreeNode(in UntypedPosition position, TValue value)
    {
        UntypedPosition = position;
        Value = value;
    }

    internal UntypedPosition UntypedPosition { get; }
    /// <summary>
    /// Rebuilt from UntypedPosition on each access.
    /// </summary>
    public Position3D Position => UntypedPosition.ToPosition3D();
    /// <summary>
    /// Settable inside the assembly so a duplicate add under Update can replace the value in place.
    /// </summary>
    public TValue Value { get; internal set; }
    internal KdTreeNode<TValue>? LeftChild { get; private set; }
    internal KdTreeNode<TValue>? RightChild { get; private set; }

    /// <summary>
    /// Takes a comparison result: zero or less selects the left child, anything positive selects
    /// the right. Insertion, lookup and removal all depend on this tie rule.
    /// </summary>
    internal KdTreeNode<TValue>? this[int compare]
    {
        get => compare > 0 ? RightChild : LeftChild;
        set
        {
            if (compare <= 0)
            {
                LeftChild = value;
            }
            else
            {
                RightChild = value;
            }
        }
    }

    internal bool IsLeaf => LeftChild == null && RightChild == null;
}
