/*
 * Implements one node of the shared context-path tree: an id, an upward link that is set once, and
 * a map from id to child. The dictionary and the parent link take no locks themselves. The forest
 * in ContextPath wraps lookups in UsingChildrenReadLock and adoptions in UsingChildrenWriteLock,
 * and it takes UsingParentLock on a child before adopting it whenever other threads could reach
 * that child.
 */
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.DataProvider;

internal sealed class ContextPathNode
{
    public RepositoryObjectId Data { get; }
    /// <summary>
    /// Fails through the guard when the node has no parent, so check HasParent first.
    /// </summary>
    public ContextPathNode Parent
    {
        get
        {
            Guard.ThrowIf.Field.IsNull(_parent);

            return _parent;
        }
    }

    public bool HasParent => !(_parent is null);

    private readonly Dictionary<RepositoryObjectId, ContextPathNode> _children = new Dictionary<RepositoryObjectId, ContextPathNode>();

    private LockFreeExclusiveAccess ParentAccess { get; } = new LockFreeExclusiveAccess();

    private LockFreeReadWriteState ChildrenAccess { get; } = new LockFreeReadWriteState();

    public ContextPathNode(RepositoryObjectId data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        Data = data;
    }

    /// <summary>
    /// Links child under this node. Adopting the same child again does nothing. A different node
    /// with the same id, or a child that already has another parent, fails the precondition.
    /// </summary>
    public void Adopt(ContextPathNode child)
    {
        Guard.ThrowIf.Argument.IsNull(child);
        Guard.ThrowIf.Precondition.Failed(!ReferenceEquals(child, this), "Node can not adopt itself.");

        if (_children.TryGetValue(child.Data, out var alreadyExistsChild))
        {
            Guard.ThrowIf.Precondition.Failed(
                ReferenceEquals(child, alreadyExistsChild),
                "Another child with the same data has been adopted already.");

            return;
        }

        Guard.ThrowIf.Precondition.Failed(!child.HasParent, "child has parent already.");

        _children.Add(child.Data, child);
        child._parent = this;
    }

    public LockFreeExclusiveAccess.LockFreeExclusiveAccessDisposable UsingParentLock()
    {
        return ParentAccess.UsingLockFreeExclusiveAccess();
    }

    public LockFreeReadWriteState.ReadStateDisposable UsingChildrenReadLock() => ChildrenAccess.UsingReadState();

    public LockFreeReadWriteState.WriteStateDisposable UsingChildrenWriteLock() => ChildrenAccess.UsingWriteState();

    public bool TryGetChild(RepositoryObjectId data, out ContextPathNode child)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        return _children.TryGetValue(data, out child);
    }

    public bool ContainsChild(RepositoryObjectId data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        return _children.ContainsKey(data);
    }

    internal int ChildrenCount => _children.Count;

    /// <summary>
    /// Starts unset and is set only by Adopt. Nothing here clears it, so once set, a node's parent
    /// stays fixed.
    /// </summary>
    private ContextPathNode _parent = null!;
}
