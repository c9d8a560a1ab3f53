/*
 * Keeps data of type TData in a tree of nodes keyed by RepositoryObjectId, where an instance or
 * context id becomes a path of ids walked down from a shared root node. Node creation and removal,
 * and each node's PendingUpdates counter, change only under the tree-wide write lock. Lookups,
 * data updates and traversals take the read lock. Writes of a node's Data happen under that node's
 * own SyncRoot. Creating updates build any missing nodes along the path, removing updates prune
 * nodes that became empty back toward the root, and traversals follow the path and then cover the
 * whole subtree below it.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.CollectionsObjectPools;
using Galmeria.Utils;
using Galmeria.Extensions;

namespace Galmeria.ModelsRepository.DataProvider;

public sealed class ConcurrentContextTree<TData> : ConcurrentContextTreeBase where TData : class
{
    /// <summary>
    /// One tree node. Children are indexed two ways: exactly by id, and grouped by
    /// RepositoryObjectIdWithoutGeneratedPartComparer so one path step can reach several children.
    /// </summary>
    private sealed class ContextTreeNode : ConcurrentContextTreeBase.IContextTreeNode
    {
        /// <summary>
        /// Serializes data updaters on this one node. Creating updates take it only after releasing
        /// the tree write lock, so a slow updater blocks only this node.
        /// </summary>
        public object SyncRoot { get; } = new();

        public TData? Data { get; set; }

        /// <summary>
        /// An empty node carries nothing, and this is the condition the removing update uses to
        /// prune it from its parent.
        /// </summary>
        public bool IsEmpty => Data is null && _nestedContexts.Count == 0;

        public bool IsInUpdate => PendingUpdates != 0;

        /// <summary>
        /// Counts creating updates that have reached this node but not finished their updater. It
        /// is changed only under the tree write lock, and while it is nonzero the removing update
        /// will not prune the node.
        /// </summary>
        public int PendingUpdates;

        /// <summary>
        /// Returns the child stored under exactly this id, or creates one. A new child is
        /// registered in both the exact map and the grouped map, and RemoveNode relies on that
        /// pairing.
        /// </summary>
        public ContextTreeNode GetOrAddNode(RepositoryObjectId repositoryObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId);

            if (_nestedContexts.TryGetValue(repositoryObjectId, out var node))
            {
                return node;
            }

            var newNode = new ContextTreeNode();
            _nestedContexts.Add(repositoryObjectId, newNode);
            // Ids the comparer treats as equal share one set, so the set can hold several children
            // whose ids differ only in what the comparer ignores.
            _descendantContexts.GetOrAdd(repositoryObjectId, () => new HashSet<ContextTreeNode>()).Add(newNode);
            return newNode;
        }

        /// <summary>
        /// Throws when no child is stored under exactly this id. Otherwise it drops the child from
        /// both maps, keeping them in step.
        /// </summary>
        public void RemoveNode(RepositoryObjectId repositoryObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId);

            if (!_nestedContexts.Remove(repositoryObjectId, out var node))
            {
                throw new InvalidOperationException($"Unknown descendant {repositoryObjectId}");
            }

            // The set always exists here because GetOrAddNode added this child to it when the
            // child was created.
            _descendantContexts[repositoryObjectId].Remove(node);
        }

        public bool TryGetNestedContext(
            RepositoryObjectId id,
            [MaybeNullWhen(false)] out ContextTreeNode contextTreeNode
        )
        {
            Guard.ThrowIf.Argument.IsNull(id);
            return _nestedContexts.TryGetValue(id, out contextTreeNode);
        }

        /// <summary>
        /// Pushes the children a traversal step should visit for one path id, all at the given
        /// depth.
        /// </summary>
        public void PushDependentNodesToStack(RepositoryObjectId id,
            Stack<(ConcurrentContextTreeBase.IContextTreeNode node, int depth)> traverseStack,
            int depth
        )
        {
            Guard.ThrowIf.Argument.IsNull(id);
            Guard.ThrowIf.Argument.IsNull(traverseStack);

            // An id without a generated part fans out to every child grouped with it by the
            // comparer. An id with one matches a single child exactly. When nothing matches,
            // nothing is pushed.
            if (id.GeneratedId is null)
            {
                if (_descendantContexts.TryGetValue(id, out var dependentContexts))
                {
                    foreach (var dependentContext in dependentContexts)
                    {
                        traverseStack.Push((dependentContext, depth));
                    }
                }

                return;
            }

            if (_nestedContexts.TryGetValue(id, out var node))
            {
                traverseStack.Push((node, depth));
            }
        }

        /// <summary>
        /// Used below the end of the path, where every child is visited regardless of id.
        /// </summary>
        public void PushAllNestedNodesToStack(
            Stack<(ConcurrentContextTreeBase.IContextTreeNode node, int depth)> traverseStack,
            int depth
        )
        {
            Guard.ThrowIf.Argument.IsNull(traverseStack);

            foreach (var (_, node) in _nestedContexts)
            {
                traverseStack.Push((node, depth));
            }
        }

        /// <summary>
        /// Grouped index: the key set uses RepositoryObjectIdWithoutGeneratedPartComparer, and each
        /// value holds every child whose id compares equal under it.
        /// </summary>
        private readonly Dictionary<RepositoryObjectId, HashSet<ContextTreeNode>> _descendantContexts =
            new(RepositoryObjectIdWithoutGeneratedPartComparer.Instance);

        /// <summary>
        /// Exact index: each id maps to exactly one child, using the id type's default equality.
        /// </summary>
        private readonly Dictionary<RepositoryObjectId, ContextTreeNode> _nestedContexts = new();
    }

    private readonly ContextTreeNode _rootNode = new();
    /// <summary>
    /// The write lock guards tree shape and PendingUpdates. The read lock lets lookups and
    /// traversals run together while no structural change is in progress.
    /// </summary>
    private readonly ReaderWriterLockSlim _rwLock = new();

    public delegate void NodeHandler(int depth, TData nodeData);

    public delegate void NodeHandler<in TCallContext>(TCallContext callContext, int depth, TData nodeData);

    public delegate bool TraverseBreaker(int depth);

    public delegate bool TraverseBreaker<in TCallContext>(TCallContext callContext, int depth);

    /// <summary>
    /// The updater is called with the node's current Data, which is null for a node created by this
    /// call even though the parameter is not nullable. It must return a non-null value, or the
    /// update throws.
    /// </summary>
    public delegate TData CreatingDataUpdater(TData data);

    public delegate TData CreatingDataUpdater<in TCallContext>(TCallContext callContext, TData data);

    public delegate (TResult result, TData data) CreatingDataUpdater<in TCallContext, TResult>(
        TCallContext callContext,
        TData data);

    /// <summary>
    /// The result is stored as the node's Data. Returning null clears it and lets the node, and
    /// ancestors it leaves empty, be pruned.
    /// </summary>
    public delegate TData RemovingDataUpdater(TData data);

    public delegate TData RemovingDataUpdater<in TCallContext>(TCallContext callContext, TData data);

    public void UpdateContextDataWithPossibleCreating(
        InstanceContextId contextId,
        CreatingDataUpdater dataUpdater
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        // The caller's delegate travels as the call context of a static lambda, so no closure is
        // allocated per call.
        UpdateContextDataWithPossibleCreating<CreatingDataUpdater>(
            contextId,
            static (context, data) => context(data),
            dataUpdater);
    }

    public void UpdateContextDataWithPossibleCreating(
        in InstanceId id,
        CreatingDataUpdater dataUpdater
    )
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        UpdateContextDataWithPossibleCreating(
            in id,
            static (context, data) => context(data),
            dataUpdater);
    }

    public void UpdateContextDataWithPossibleCreating<TCallContext>(
        InstanceContextId contextId,
        CreatingDataUpdater<TCallContext> dataUpdater,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);


        // The callback and its context are packed into a tuple, and an object? result of null is
        // returned and then discarded by this void overload.
        UpdateContextDataWithPossibleCreating(contextId,
            static (context, data) =>
            {
                var dataTmp = context.Item2(context.Item1, data);
                return ((object?)null, dataTmp);
            },
            (callContext, dataUpdater));
    }

    public void UpdateContextDataWithPossibleCreating<TCallContext>(
        in InstanceId id,
        CreatingDataUpdater<TCallContext> dataUpdater,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        UpdateContextDataWithPossibleCreating(
            in id,
            static (context, data) =>
            {
                var dataTmp = context.Item2(context.Item1, data);
                return ((object?)null, dataTmp);
            },
            (callContext, dataUpdater));
    }

    public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(
        in InstanceId id,
        CreatingDataUpdater<TCallContext, TResult> dataUpdater,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        // The iterator yields ids in the order they are walked from the root down, which the core
        // overload expects.
        var pathIterator = Path.Backward(in id);
        return UpdateContextDataWithPossibleCreating(
            in pathIterator,
            dataUpdater,
            callContext);
    }

    public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(
        InstanceContextId contextId,
        CreatingDataUpdater<TCallContext, TResult> dataUpdater,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var pathIterator = Path.Backward(contextId);
        return UpdateContextDataWithPossibleCreating(
            in pathIterator,
            dataUpdater,
            callContext);
    }

    /// <summary>
    /// Core creating update. The write lock covers only finding or creating the path and marking
    /// the node busy. The updater then runs under the node's SyncRoot alone, so other parts of the
    /// tree are not blocked by it.
    /// </summary>
    private TResult UpdateContextDataWithPossibleCreating<TNestedEnumerator, TCallContext, TResult>(
        in ConcurrentContextTreeBase.PathIterator<TNestedEnumerator> pathIterator,
        CreatingDataUpdater<TCallContext, TResult> dataUpdater,
        TCallContext callContext
    )
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        var node = _rootNode;
        using (_rwLock.UsingWriteLock())
        {
            using (var enumerator = pathIterator.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var repositoryObjectId = enumerator.Current;
                    node = node.GetOrAddNode(repositoryObjectId);
                }
            }

            // Marks the node as in use before the write lock is released. Without this, a removing
            // update could prune the node in the gap before SyncRoot is taken, and the data would
            // be written into a detached node.
            node.PendingUpdates++;
        }

        try
        {
            lock (node.SyncRoot)
            {
                var (result, updatedData) = dataUpdater.Invoke(callContext, node.Data);
                // A null result would leave a node that looks empty while the updater reported
                // success, so it is rejected. The node keeps its previous Data.
                if (updatedData is null)
                {
                    throw new InvalidOperationException("Data updater should return not null value");
                }

                node.Data = updatedData;
                return result;
            }
        }
        finally
        {
            // Runs even when the updater throws, so the counter never stays raised and the node
            // can still be pruned later.
            using (_rwLock.UsingWriteLock())
            {
                node.PendingUpdates--;
            }
        }
    }

    public bool UpdateContextDataWithPossibleRemoving<TCallContext>(
        InstanceContextId contextId,
        RemovingDataUpdater<TCallContext> dataUpdater,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var pathIterator = Path.Backward(contextId);
        return UpdateContextDataWithPossibleRemoving(
            in pathIterator,
            dataUpdater,
            callContext);
    }

    public bool UpdateContextDataWithPossibleRemoving<TCallContext>(
        in InstanceId id,
        RemovingDataUpdater<TCallContext> dataUpdater,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var pathIterator = Path.Backward(in id);
        return UpdateContextDataWithPossibleRemoving(
            in pathIterator,
            dataUpdater,
            callContext);
    }

    public bool UpdateContextDataWithPossibleRemoving(
        InstanceContextId contextId,
        RemovingDataUpdater dataUpdater
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        return UpdateContextDataWithPossibleRemoving(
            contextId,
            static (context, data) => context(data),
            dataUpdater);
    }

    public bool UpdateContextDataWithPossibleRemoving(
        in InstanceId id,
        RemovingDataUpdater dataUpdater
    )
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        return UpdateContextDataWithPossibleRemoving(
            in id,
            static (context, data) => context(data),
            dataUpdater);
    }

    /// <summary>
    /// Core removing update. It returns false when the path or the node's data is missing.
    /// Otherwise it applies the updater and prunes upward. Everything runs under the write lock, so
    /// no node can be created or found on this path meanwhile.
    /// </summary>
    private bool UpdateContextDataWithPossibleRemoving<TNestedEnumerator, TCallContext>(
        in ConcurrentContextTreeBase.PathIterator<TNestedEnumerator> pathIterator,
        RemovingDataUpdater<TCallContext> dataUpdater,
        TCallContext callContext
    )
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        using var lockDisposable = _rwLock.UsingWriteLock();
        using var handler = StackPool
            <(RepositoryObjectId, ConcurrentContextTreeBase.IContextTreeNode)>
            .Instance.GetHandler(out var traverseStack);

        var node = _rootNode;
        using (var enumerator = pathIterator.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var repositoryObjectId = enumerator.Current;
                // Each step records the parent together with the child id, which is exactly what
                // RemoveNode needs when pruning walks back up.
                traverseStack.Push((repositoryObjectId, node));
                if (!node.TryGetNestedContext(repositoryObjectId, out node))
                {
                    return false;
                }
            }
        }

        // A node without data is not updated, and false is returned even if the node exists only
        // to hold children.
        if (node.Data is null)
        {
            return false;
        }

        lock (node.SyncRoot)
        {
            node.Data = dataUpdater(callContext, node.Data);
        }

        // Example for path A/B where B's data becomes null and B has no children: pop (B, A) and
        // remove B from A. If A now has no data and no other children, pop (A, root) and remove A.
        // The walk stops at the first node that still holds something, is in an update, or when
        // the stack is exhausted.
        while (node.IsEmpty && !node.IsInUpdate && traverseStack.Count != 0)
        {
            var (removedId, parentContext) = traverseStack.Pop();
            node = (ContextTreeNode)parentContext;
            node.RemoveNode(removedId);
        }

        // True when the node where pruning stopped is empty. That happens when pruning emptied the
        // root, or stopped at an empty node held by a pending update. It is false when an ancestor
        // with data or other children remains.
        return node.IsEmpty;
    }

    public (int depthOfSearch, TData? data) FindInSubtree(
        in InstanceId id,
        Func<int, TData, bool> func,
        ContextTree.TraverseStrategy strategy
    )
    {
        Guard.ThrowIf.Argument.IsNull(func);

        var path = Path.From(in id);
        return FindInSubtree(in path, func, strategy);
    }

    public (int depthOfSearch, TData? data) FindInSubtree(
        InstanceContextId contextId,
        Func<int, TData, bool> func,
        ContextTree.TraverseStrategy strategy
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(func);

        var path = Path.From(contextId);
        return FindInSubtree(in path, func, strategy);
    }

    /// <summary>
    /// Returns the depth and data of the first node, in traversal order, for which func returns
    /// true, or (-1, default) when none matches.
    /// </summary>
    private (int foundAtDepth, TData? foundData) FindInSubtree<T>(
        in ConcurrentContextTreeBase.Path<T> path,
        Func<int, TData, bool> func,
        ContextTree.TraverseStrategy strategy
    )
    {
        var ctx = new ConcurrentContextTreeBase.FinderContext<TData>();

        // Once a match is found, the breaker rejects every later node, so the handler is not
        // called again and first-match data is kept. With OnlyPath, depths beyond the path length
        // are rejected, so only nodes on the path itself (the target is at depth equal to the path
        // length) are checked.
        TraverseSubtree(
            in path,
            static (ctx, depth, data) =>
            {
                if (ctx.func(depth, data))
                {
                    ctx.finderCtx.Found = true;
                    ctx.finderCtx.FoundData = data;
                    ctx.finderCtx.FoundAtDepth = depth;
                }
            },
            static (ctx, depth) => ctx.finderCtx.Found || ctx.strategy == ContextTree.TraverseStrategy.OnlyPath && depth > ctx.pathLength,
            (finderCtx: ctx, func, pathLength: path.Length, strategy));

        return ctx.Found ? (ctx.FoundAtDepth, ctx.FoundData) : (-1, default(TData?));
    }

    public void TraverseSubtreeWithData(
        in InstanceId instanceId,
        NodeHandler nodeHandler,
        TraverseBreaker traverseBreaker
    )
    {
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        TraverseSubtreeWithData(
            in instanceId,
            static (ctx, depth, data) => { ctx.nodeHandler(depth, data); },
            static (ctx, depth) => ctx.traverseBreaker(depth),
            (nodeHandler, traverseBreaker));
    }

    public void TraverseSubtreeWithData(
        InstanceContextId instanceContextId,
        NodeHandler nodeHandler,
        TraverseBreaker traverseBreaker
    )
    {
        Guard.ThrowIf.Argument.IsNull(instanceContextId);
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        TraverseSubtreeWithData(
            instanceContextId,
            static (ctx, depth, data) => { ctx.nodeHandler(depth, data); },
            static (ctx, depth) => ctx.traverseBreaker(depth),
            (nodeHandler, traverseBreaker));
    }

    public void TraverseSubtreeWithData<TCallContext>(
        in InstanceId instanceId,
        NodeHandler<TCallContext> nodeHandler,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        var path = Path.From(in instanceId);
        // A null breaker means no node is skipped: the whole path and every node below its end are
        // visited.
        TraverseSubtree(in path, nodeHandler, (TraverseBreaker<TCallContext>?)null, callContext);
    }

    public void TraverseSubtreeWithData<TCallContext>(
        InstanceContextId instanceContextId,
        NodeHandler<TCallContext> nodeHandler,
        TraverseBreaker<TCallContext> traverseBreaker,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(instanceContextId);
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        var path = Path.From(instanceContextId);
        TraverseSubtree(in path, nodeHandler, traverseBreaker, callContext);
    }

    public void TraverseSubtreeWithData<TCallContext>(
        in InstanceId instanceId,
        NodeHandler<TCallContext> nodeHandler,
        TraverseBreaker<TCallContext> traverseBreaker,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        var path = Path.From(in instanceId);
        TraverseSubtree(in path, nodeHandler, traverseBreaker, callContext);
    }

    public void TraverseSubtreeWithData<TCallContext>(
        InstanceContextId instanceContextId,
        NodeHandler<TCallContext> nodeHandler,
        TCallContext callContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(instanceContextId);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        var path = Path.From(instanceContextId);
        TraverseSubtree(in path, nodeHandler, (TraverseBreaker<TCallContext>?)null, callContext);
    }

    /// <summary>
    /// Depth-first traversal from the root at depth 0. A node rejected by the breaker is neither
    /// handled nor expanded, so its whole subtree is skipped. Nodes without data are expanded but
    /// not passed to the handler.
    /// </summary>
    private void TraverseSubtree<TCallContext, TPath>(
        in ConcurrentContextTreeBase.Path<TPath> path,
        NodeHandler<TCallContext> nodeHandler,
        TraverseBreaker<TCallContext>? traverseBreaker,
        TCallContext callContext
    )
    {
        using var handler = StackPool
            <(ConcurrentContextTreeBase.IContextTreeNode, int)>
            .Instance.GetHandler(out var traverseStack);

        // The read lock is held for the whole traversal, including every handler call, so the tree
        // shape cannot change during it.
        using var lockDisposable = _rwLock.UsingReadLock();
        traverseStack.Push((_rootNode, 0));

        while (traverseStack.Count != 0)
        {
            var (node, depth) = traverseStack.Pop();
            if (traverseBreaker is not { } breaker || !breaker(callContext, depth))
            {
                if (((ContextTreeNode)node).Data is { } data)
                {
                    nodeHandler(callContext, depth, data);
                }

                // Path ids are read from the end. For length 3, depth 0 uses path[2], depth 1 uses
                // path[1] and depth 2 uses path[0]. Nodes at depth 3 and deeper get all of their
                // children pushed.
                if (depth < path.Length)
                {
                    node.PushDependentNodesToStack(path[path.Length - depth - 1], traverseStack, depth + 1);
                }
                else
                {
                    node.PushAllNestedNodesToStack(traverseStack, depth + 1);
                }
            }
        }
    }

    public bool TryUpdateData(InstanceContextId contextId, Func<TData, (bool isUpdated, TData result)> dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var pathIterator = Path.Backward(contextId);
        return TryUpdateData(in pathIterator, dataUpdater);
    }

    public bool TryUpdateData(in InstanceId id, Func<TData, (bool isUpdated, TData result)> dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var pathIterator = Path.Backward(in id);
        return TryUpdateData(in pathIterator, dataUpdater);
    }

    /// <summary>
    /// Changes data only on a node that already exists and has data. Missing paths or missing data
    /// return false without creating anything.
    /// </summary>
    private bool TryUpdateData<TNestedEnumerator>(in ConcurrentContextTreeBase.PathIterator<TNestedEnumerator> pathIterator,
        Func<TData, (bool isUpdated, TData result)> dataUpdater)
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        // The read lock is enough because no node is added or removed here. The data write itself
        // is serialized by SyncRoot against creating and other updates.
        using var lockDisposable = _rwLock.UsingReadLock();

        var node = _rootNode;
        using (var enumerator = pathIterator.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var repositoryObjectId = enumerator.Current;
                if (!node.TryGetNestedContext(repositoryObjectId, out node))
                {
                    return false;
                }
            }
        }

        lock (node.SyncRoot)
        {
            if (node.Data is not { } data)
            {
                return false;
            }

            // The updater decides whether to store its result. When it reports false, the node
            // keeps its old Data and false is returned.
            var (isUpdated, updatedData) = dataUpdater(data);
            if (isUpdated)
            {
                node.Data = updatedData;
            }

            return isUpdated;
        }
    }

    public bool TryGetData(
        InstanceContextId contextId,
        [MaybeNullWhen(false)] out TData data
    )
    {
        Guard.ThrowIf.Argument.IsNull(contextId);

        var pathIterator = Path.Backward(contextId);
        return TryGetData(in pathIterator, out data);
    }

    public bool TryGetData(
        in InstanceId id,
        [MaybeNullWhen(false)] out TData data
    )
    {
        var pathIterator = Path.Backward(in id);
        return TryGetData(in pathIterator, out data);
    }

    /// <summary>
    /// Returns the node's Data without taking its SyncRoot, so the value seen is whatever was last
    /// assigned.
    /// </summary>
    private bool TryGetData<TNestedEnumerator>(in ConcurrentContextTreeBase.PathIterator<TNestedEnumerator> pathIterator,
        [MaybeNullWhen(false)] out TData data)
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        using var lockDisposable = _rwLock.UsingReadLock();

        var node = _rootNode;
        using (var enumerator = pathIterator.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var repositoryObjectId = enumerator.Current;
                if (!node.TryGetNestedContext(repositoryObjectId, out node))
                {
                    data = default;
                    return false;
                }
            }
        }

        data = node.Data;
        // Finding a node on the path is not enough: a node that only holds children has null Data
        // and yields false.
        return data is not null;
    }
}
