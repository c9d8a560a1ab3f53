using System.Collections;
using Galmeria.CollectionsObjectPools;
using Galmeria.Utils;
using Galmeria.Extensions;
using Path = Galmeria.ModelsRepository.DataProvider.ConcurrentContextTreeBase.Path;

namespace Galmeria.ModelsRepository.DataProvider;

/// <inheritdoc />
public sealed class ConcurrentStructContextTree<TData> : ConcurrentContextTreeBase
    where TData : struct
{
    /// <summary>
    /// A tree node holding optional data and children keyed by RepositoryObjectId. Its collections
    /// are changed only under the tree's write lock. NodeData is written under SyncRoot in the
    /// creating and removing updates.
    /// </summary>
    private sealed class StructContextTreeNode : IContextTreeNode
    {
        public object SyncRoot { get; } = new();
        /// <summary>
        /// A node is prunable only with no data and no children. IsInUpdate is checked separately
        /// by callers because a node can be empty while a creating update is in progress.
        /// </summary>
        public bool IsEmpty => !NodeData.HasValue && _nestedContexts.Count == 0;
        public bool IsInUpdate => PendingUpdates != 0;

        public int PendingUpdates;

        public TData? NodeData { get; set; }

        public StructContextTreeNode GetOrAddNode(RepositoryObjectId id)
        {
            Guard.ThrowIf.Argument.IsNull(id);

            if (_nestedContexts.TryGetValue(id, out var node))
                return node;

            StructContextTreeNode options = new();

            _nestedContexts.Add(id, options);

            // Each child is also indexed in a set keyed by an id comparer that ignores the
            // generated part. A lookup by an id without a generated part can then reach all
            // children sharing the other parts.
            _descendantContexts.GetOrAdd(id, () => new HashSet<StructContextTreeNode>()).Add(options);

            return options;
        }

        public bool TryGetNestedContext(RepositoryObjectId id, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out StructContextTreeNode structContextTreeNode)
        {
            Guard.ThrowIf.Argument.IsNull(id);

            return _nestedContexts.TryGetValue(id, out structContextTreeNode);
        }

        public void RemoveNode(RepositoryObjectId repositoryObjectId)
        {
            Guard.ThrowIf.Argument.IsNull(repositoryObjectId);

            // Throws on an unknown key. The pruning loop only removes keys it has just walked
            // under the write lock, so this signals a broken tree.
            if (!_nestedContexts.Remove(repositoryObjectId, out var node))
                throw new InvalidOperationException($"Unknown descendant {repositoryObjectId}");

            // Keeps the descendant index in step with _nestedContexts. Without this removal a
            // traversal through PushDependentNodesToStack would still reach detached nodes. An
            // empty set left behind is harmless.
            _descendantContexts[repositoryObjectId].Remove(node);
        }

        /// <summary>
        /// Pushes the children that match the path segment. A segment with no generated part
        /// matches every child whose id agrees apart from that part, so one step can fan out to
        /// many nodes. A segment with a generated part matches only its exact child.
        /// </summary>
        public void PushDependentNodesToStack(RepositoryObjectId id, Stack<(IContextTreeNode node, int depth)> stack, int depth)
        {
            Guard.ThrowIf.Argument.IsNull(id);
            Guard.ThrowIf.Argument.IsNull(stack);

            // A null GeneratedId means a wildcard lookup through the descendant index. Several
            // children may then be pushed at the same depth.
            if (id.GeneratedId is null)
            {
                if (_descendantContexts.TryGetValue(id, out var node))
                    foreach (var item in node)
                        stack.Push((item, depth));

                return;
            }

            if (_nestedContexts.TryGetValue(id, out var structContextTreeNode))
                stack.Push((structContextTreeNode, depth));
        }

        public void PushAllNestedNodesToStack(Stack<(IContextTreeNode node, int depth)> traverseStack, int depth)
        {
            Guard.ThrowIf.Argument.IsNull(traverseStack);

            foreach (var (_, structContextTreeNode) in _nestedContexts)
                traverseStack.Push((structContextTreeNode, depth));
        }


        private readonly Dictionary<RepositoryObjectId, StructContextTreeNode> _nestedContexts = new();
        /// <summary>
        /// The key comparer ignores the generated part, so one entry groups all children that
        /// differ only by it.
        /// </summary>
        private readonly Dictionary<RepositoryObjectId, HashSet<StructContextTreeNode>> _descendantContexts = new(RepositoryObjectIdWithoutGeneratedPartComparer.Instance);
    }

    private readonly StructContextTreeNode _rootNode = new();
    private readonly ReaderWriterLockSlim _rwLock = new();

    /// <summary>
    /// Обновляет в дереве данные для путей, которые либо явно указаны в пути либо наследуются по иерархии от явно указанного пути
    /// </summary>
    /// <param name="contextId">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    public void UpdateContextDataWithPossibleCreating(InstanceContextId contextId, CreatingDataUpdater dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        UpdateContextDataWithPossibleCreating(contextId,
            static (ctx, data) => ctx.Invoke(data), dataUpdater);
    }

    /// <summary>
    /// Обновляет в дереве данные для путей, которые либо явно указаны в пути либо наследуются по иерархии от явно указанного пути
    /// </summary>
    /// <param name="id">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    public void UpdateContextDataWithPossibleCreating(in InstanceId id, CreatingDataUpdater dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        UpdateContextDataWithPossibleCreating(id, static (context, data) =>
            context.Invoke(data), dataUpdater);
    }

    /// <summary>
    /// Обновляет в дереве данные для путей, которые либо явно указаны в пути либо наследуются по иерархии от явно указанного пути
    /// </summary>
    /// <param name="contextId">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <param name="callContext">Контекст вызова</param>
    public void UpdateContextDataWithPossibleCreating<TCallContext>(InstanceContextId contextId, CreatingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        UpdateContextDataWithPossibleCreating(contextId,
            static (ctx, data) =>
            {
                var res = ctx.dataUpdater.Invoke(ctx.callContext, data);

                return ((object)null, res);
            }, (callContext, dataUpdater));
    }

    /// <summary>
    /// Обновляет в дереве данные для путей, которые либо явно указаны в пути либо наследуются по иерархии от явно указанного пути
    /// </summary>
    /// <param name="id">Путь для обновления данных</param>
    /// <param name="updater">Метод обновления данных</param>
    /// <param name="callContext">Контекст вызова</param>
    public void UpdateContextDataWithPossibleCreating<TCallContext>(in InstanceId id, CreatingDataUpdater<TCallContext> updater, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(updater);

        UpdateContextDataWithPossibleCreating(id, static (ctx, data) =>
        {
            var res = ctx.updater.Invoke(ctx.callContext, data);

            return ((object)null, res);
        }, (callContext, updater));
    }

    /// <summary>
    /// Обновляет в дереве данные для путей, которые либо явно указаны в пути либо наследуются по иерархии от явно указанного пути
    /// </summary>
    /// <typeparam name="TCallContext">Тип контекста вызова</typeparam>
    /// <typeparam name="TResult">Тип данных, которые являются результатом вызова метода обновления данных</typeparam>
    /// <param name="id">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <param name="callContext">Контекст вызова</param>
    /// <returns>Результат вызова <paramref name="dataUpdater"/></returns>
    public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(in InstanceId id, CreatingDataUpdater<TCallContext, TResult> dataUpdater, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        // Path.Backward is passed to the shared body, which walks it from the root to the target
        // node.
        var iterator = Path.Backward(id);

        return UpdateContextDataWithPossibleCreating(in iterator, dataUpdater, callContext);
    }

    /// <summary>
    /// Обновляет в дереве данные для путей, которые либо явно указаны в пути либо наследуются по иерархии от явно указанного пути
    /// </summary>
    /// <typeparam name="TCallContext">Тип контекста вызова</typeparam>
    /// <typeparam name="TResult">Тип данных, которые являются результатом вызова метода обновления данных</typeparam>
    /// <param name="contextId">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <param name="callContext">Контекст вызова</param>
    /// <returns>Результат вызова <paramref name="dataUpdater"/></returns>
    public TResult UpdateContextDataWithPossibleCreating<TCallContext, TResult>(InstanceContextId contextId, CreatingDataUpdater<TCallContext, TResult> dataUpdater, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var iterator = Path.Backward(contextId);

        return UpdateContextDataWithPossibleCreating(in iterator, dataUpdater, callContext);
    }

    /// <summary>
    /// Shared body of the creating overloads. The path is walked from root to target, creating
    /// nodes as needed, and the updater receives the current value, or null when the node has no
    /// data yet.
    /// </summary>
    private TResult UpdateContextDataWithPossibleCreating<TNestedEnumerator, TCallContext, TResult>(in PathIterator<TNestedEnumerator> pathIterator, CreatingDataUpdater<TCallContext, TResult> dataUpdater, TCallContext callContext)
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        var node = _rootNode;

        // Каждый метод, который меняет состояние дерева захватывает соответсвующую блокировку, однако
        // по этой блокировке нельзя определить, что обновляемый узел находится в работе
        // выставляем у узла флаг, что он находится в работе
        // для этой блокировки не нужен флаг синхронизации

        using (_rwLock.UsingWriteLock()) // блокировка _rwLock - внешняя блокировка, использоваться при операциях над всем деревом, создание узла является таковой операцией
        {
            // Creates every missing node along the path. After this the target node exists even if
            // the updater later throws, and it is left empty until a removing call prunes it.
            foreach (var id in pathIterator)
                node = node.GetOrAddNode(id);

            // выставялем флаг, что узел находится в обработке, после получения блокировки всей структуры данных
            node.PendingUpdates++;
        }

        // The update runs outside the tree write lock, under the node's own lock only. The finally
        // clears IsInUpdate even if the updater throws, or the node could never be pruned again.
        try // не обледимо здесь, т.к. открылась блокировка у узла, ее нужно закрыть
        {
            lock (node.SyncRoot) // блокировка узла, взаимоисключает с обходом дерева в читающих методах, методах обхода и методах обновления других узлов
            {
                var (result, nodeData) = dataUpdater.Invoke(callContext, node.NodeData);

                node.NodeData = nodeData;

                return result;
            }
        }
        finally
        {
            using (_rwLock.UsingWriteLock())
            {
                node.PendingUpdates--;
            }
        }
    }

    /// <summary>
    /// Обновляет данные в дереве для пути или предка, если при этом дерево схлопнулось, удаляется
    /// </summary>
    /// <param name="id">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <returns>Если нет данных, возвращается true</returns>
    public bool UpdateContextDataWithPossibleRemoving(in InstanceId id, RemovingDataUpdater dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        return UpdateContextDataWithPossibleRemoving(id, static (ctx, data) => ctx.Invoke(data), dataUpdater);
    }

    /// <summary>
    /// Обновляет данные в дереве для пути или предка, если при этом дерево схлопнулось, удаляется
    /// </summary>
    /// <param name="contextId">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <returns>Если нет данных, возвращается true</returns>
    public bool UpdateContextDataWithPossibleRemoving(InstanceContextId contextId, RemovingDataUpdater dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        return UpdateContextDataWithPossibleRemoving(contextId, static (ctx, data) => ctx.Invoke(data), dataUpdater);
    }

    /// <summary>
    /// Обновляет данные в дереве для пути или предка, если при этом дерево схлопнулось, удаляется
    /// </summary>
    /// <param name="id">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <returns>Если нет данных, возвращается true</returns>
    public bool UpdateContextDataWithPossibleRemoving<TCallContext>(in InstanceId id, RemovingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var iterator = Path.Backward(id);

        return UpdateContextDataWithPossibleRemoving(in iterator, dataUpdater, callContext);
    }

    /// <summary>
    /// Обновляет данные в дереве для пути или предка, если при этом дерево схлопнулось, удаляется
    /// </summary>
    /// <param name="contextId">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <returns>Если нет данных, возвращается true</returns>
    public bool UpdateContextDataWithPossibleRemoving<TCallContext>(InstanceContextId contextId, RemovingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var iterator = Path.Backward(contextId);

        return UpdateContextDataWithPossibleRemoving(in iterator, dataUpdater, callContext);
    }

    /// <summary>
    /// Shared body of the removing overloads. The whole operation, including the updater call and
    /// pruning, runs under the tree write lock.
    /// </summary>
    private bool UpdateContextDataWithPossibleRemoving<TNestedEnumerator, TCallContext>(in PathIterator<TNestedEnumerator> pathIterator, RemovingDataUpdater<TCallContext> dataUpdater, TCallContext callContext)
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        var result = false;

        using (_rwLock.UsingWriteLock()) // блокировка _rwLock - внешняя блокировка, использоваться при операциях над всем деревом, удаление узла является таковой операцией
        {
            using var stackHandler = StackPool<(RepositoryObjectId descendant, IContextTreeNode node)>.Instance.GetHandler(out var stack);

            var optionsTreeNode = _rootNode;

            foreach (var id in pathIterator)
            {
                // несмотря на то,что идет обход дерева и изменения только в самом конце, до конца события в дереве, возможно заблокирован другими методами и находится в обработке
                if (optionsTreeNode.IsInUpdate)
                    return false; // пропускаем

                // The stack holds pairs of (child key, parent node) so the pruning loop can detach
                // each child from its parent in reverse order.
                stack.Push((id, optionsTreeNode));

                if (!optionsTreeNode.TryGetNestedContext(id, out optionsTreeNode))
                    // попытка удалить несуществующий ключ
                    return false;
            }

            // несмотря на то,что идет обход дерева и изменения только в самом конце, до конца события в дереве, возможно заблокирован другими методами и находится в обработке
            if (optionsTreeNode.IsInUpdate)
                return false; // пропускаем

            // A node that exists only as a branch, holding no data, has nothing to pass to the
            // updater, so the call is a no-op returning false.
            if (optionsTreeNode.NodeData is null)
                return false;

            lock (optionsTreeNode.SyncRoot) // взаимоисключает с обходом дерева в читающих методах, методах обхода и методах обновления других узлов
            {
                // A null result from the updater clears the data, which is what lets the node
                // become empty and be pruned below.
                optionsTreeNode.NodeData = dataUpdater.Invoke(callContext, optionsTreeNode.NodeData.Value);
            }

            // Walk back up the recorded path and prune nodes left with no data and no children. A
            // node still flagged IsInUpdate is kept, because a concurrent creating update has
            // reached it but may not have written data yet. The root is never removed, since the
            // stack holds only ancestors reached by a path step.
            while (
                optionsTreeNode is not null
                && optionsTreeNode.IsEmpty // узел нужно удалить
                && !optionsTreeNode.IsInUpdate // узел находится в работе, блокировки при обновлении недостаточно, нет прямой проверки на то, что узел пустой
                && stack.Count != 0 // в корне ничего не храним
            )
            {
                var (id, node) = stack.Pop();

                // здесь можно не брать блокировки, так как в методах работы с деревом, если даже возникла гонка при обращении к произвольным методам, перед началом обработки и работы происходит проверка
                optionsTreeNode = (StructContextTreeNode) node;

                // Removes the child under its parent's key, which also drops it from the parent's
                // descendant set so later traversals do not reach the removed branch.
                optionsTreeNode.RemoveNode(id);
            }

            // The result is whether the last node examined is empty. When the loop stops early on
            // a node that is in update or still holds data, this returns false even if lower nodes
            // were pruned.
            result = optionsTreeNode.IsEmpty;
        }

        return result;
    }

    /// <summary>
    /// Обходит поддерево для <paramref name="id"/> в режиме <paramref name="strategy"/>, возвращает ближайший узел для которого <paramref name="func"/> вернет true
    /// </summary>
    /// <param name="id">Путь поиска</param>
    /// <param name="func">Функция, возвращающая true, для искомого значения</param>
    /// <param name="strategy">Стратегия поиска в поддереве</param>
    /// <returns>Кортеж глубины в подереве и ближайший узел для которого <paramref name="func"/> вернул true</returns>
    public (int depth, TData? data) FindInSubtree(in InstanceId id, Func<int, TData, bool> func, ContextTree.TraverseStrategy strategy)
    {
        Guard.ThrowIf.Argument.IsNull(func);

        // Path.From produces the path form indexed by TraverseSubtree, unlike the iterator used by
        // the update and get methods.
        var path = Path.From(id);

        return FindInSubtree(path, func, strategy);
    }

    /// <summary>
    /// Обходит поддерево для <paramref name="contextId"/> в режиме <paramref name="strategy"/>, возвращает ближайший узел для которого <paramref name="func"/> вернет true
    /// </summary>
    /// <param name="contextId">Путь поиска</param>
    /// <param name="func">Функция, возвращающая true, для искомого значения</param>
    /// <param name="strategy">Стратегия поиска в поддереве</param>
    /// <returns>Кортеж глубины в подереве и ближайший узел для которого <paramref name="func"/> вернул true</returns>
    public (int depth, TData? data) FindInSubtree(InstanceContextId contextId, Func<int, TData, bool> func, ContextTree.TraverseStrategy strategy)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(func);

        var path = Path.From(contextId);

        return FindInSubtree(path, func, strategy);
    }

    /// <summary>
    /// Runs a traversal that records a match in FinderContext. The breaker stops descent once
    /// something is found. With the OnlyPath strategy it also stops past the path depth, so for a
    /// path of length 3 nodes deeper than 3 are skipped. No match yields (-1, null).
    /// </summary>
    private (int depth, TData? data) FindInSubtree<T>(in Path<T> path, Func<int, TData, bool> func, ContextTree.TraverseStrategy strategy)
    {
        var foundContext = new FinderContext<TData>();

        TraverseSubtree(path, static (ctx, depth, data) =>
            {
                if (ctx.func(depth, data))
                {
                    ctx.foundContext.Found = true;
                    ctx.foundContext.FoundData = data;
                    ctx.foundContext.FoundAtDepth = depth;
                }
            }, static (ctx, depth) =>
                ctx.foundContext.Found || (ctx.strategy == ContextTree.TraverseStrategy.OnlyPath && depth > ctx.pathLength),
            (foundContext, func, strategy, pathLength: path.Length));

        var result = foundContext.Found
            ? (foundContext.FoundAtDepth, foundContext.FoundData)
            : (-1, default);

        return result;
    }

    /// <summary>
    /// Обходит поддерево контекста,
    /// ветви без данных игнорируются
    /// </summary>
    /// <param name="contextId">Путь к узлу для обхода</param>
    /// <param name="nodeHandler">Обработчик посещенного узла</param>
    /// <param name="traverseBreaker">Логика остановки обхода вглубь</param>
    public void TraverseSubtreeWithData(in InstanceId contextId, NodeHandler nodeHandler, TraverseBreaker traverseBreaker)
    {
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        TraverseSubtreeWithData(contextId,
            static (ctx, depth, data) =>
            {
                ctx.nodeHandler(depth, data);
            },
            static (ctx, depth) => ctx.traverseBreaker(depth),
            (nodeHandler, traverseBreaker));
    }

    /// <summary>
    /// Обходит поддерево контекста,
    /// ветви без данных игнорируются
    /// </summary>
    /// <param name="contextId">Путь к узлу для обхода</param>
    /// <param name="nodeHandler">Обработчик посещенного узла</param>
    /// <param name="traverseBreaker">Логика остановки обхода вглубь</param>
    public void TraverseSubtreeWithData(InstanceContextId contextId, NodeHandler nodeHandler, TraverseBreaker traverseBreaker)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        TraverseSubtreeWithData(contextId,
            static (ctx, depth, data) => { ctx.nodeHandler(depth, data); },
            static (ctx, depth) => ctx.traverseBreaker(depth),
            (nodeHandler, traverseBreaker));
    }

    /// <summary>
    /// Обходит поддерево контекста,
    /// ветви без данных игнорируются
    /// </summary>
    /// <param name="id">Идентификатор узла для обхода</param>
    /// <param name="nodeHandler">Обработчик посещенного узла</param>
    /// <param name="callContext">Контекст вызова</param>
    public void TraverseSubtreeWithData<TCallContext>(in InstanceId id, NodeHandler<TCallContext> nodeHandler, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        var path = Path.From(id);

        // No breaker is passed, so the whole subtree under the path is visited.
        TraverseSubtree<TCallContext, InstanceId>(path, nodeHandler, null, callContext);
    }

    /// <summary>
    /// Обходит поддерево контекста,
    /// ветви без данных игнорируются
    /// </summary>
    /// <param name="contextId">Идентификатор узла для обхода</param>
    /// <param name="nodeHandler">Обработчик посещенного узла</param>
    /// <param name="traverseBreaker">Логика остановки обхода вглубь</param>
    /// <param name="callContext">Контекст вызова</param>
    public void TraverseSubtreeWithData<TCallContext>(InstanceContextId contextId, NodeHandler<TCallContext> nodeHandler, TraverseBreaker<TCallContext> traverseBreaker, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        var path = Path.From(contextId);

        TraverseSubtree<TCallContext, InstanceContextId>(path, nodeHandler, traverseBreaker, callContext);
    }

    /// <summary>
    /// Обходит поддерево контекста,
    /// ветви без данных игнорируются
    /// </summary>
    /// <param name="id">Идентификатор узла для обхода</param>
    /// <param name="nodeHandler">Обработчик посещенного узла</param>
    /// <param name="traverseBreaker">Логика остановки обхода вглубь</param>
    /// <param name="callContext">Контекст вызова</param>
    public void TraverseSubtreeWithData<TCallContext>(in InstanceId id, NodeHandler<TCallContext> nodeHandler, TraverseBreaker<TCallContext> traverseBreaker, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(traverseBreaker);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);


        var path = Path.From(id);

        TraverseSubtree<TCallContext, InstanceId>(path, nodeHandler, traverseBreaker, callContext);
    }

    /// <summary>
    /// Обходит поддерево контекста,
    /// ветви без данных игнорируются
    /// </summary>
    /// <param name="contextId">Контекст узла для обхода</param>
    /// <param name="nodeHandler">Обработчик посещенного узла</param>
    /// <param name="callContext">Контекст для передачи в <paramref name="nodeHandler"/></param>
    public void TraverseSubtreeWithData<TCallContext>(InstanceContextId contextId, NodeHandler<TCallContext> nodeHandler, TCallContext callContext)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(nodeHandler);

        var path = Path.From(contextId);

        TraverseSubtree<TCallContext, InstanceContextId>(path, nodeHandler, null, callContext);
    }

    /// <summary>
    /// Depth-first traversal under the read lock. Down to path.Length, each level follows only the
    /// path segment for that depth. Below the path end, all children are visited.
    /// </summary>
    private void TraverseSubtree<TCallContext, TPath>(in Path<TPath> path, NodeHandler<TCallContext> nodeHandler, TraverseBreaker<TCallContext>? traverseBreaker, TCallContext callContext)
    {
        using var stackHandler = StackPool<(IContextTreeNode node, int depth)>.Instance.GetHandler(out var traverseStack);

        using (_rwLock.UsingReadLock()) // блокировка _rwLock - внешняя блокировка, использоваться при операциях над всем деревом
        {
            traverseStack.Push((_rootNode, 0));

            while (traverseStack.Count != 0)
            {
                var (node, depth) = traverseStack.Pop();

                // A breaker returning true skips both the handler and the children of that node,
                // which prunes the whole branch.
                if (traverseBreaker is null || !traverseBreaker(callContext, depth))
                {
                    var nodeData = ((StructContextTreeNode) node).NodeData;

                    if (nodeData.HasValue)
                        nodeHandler(callContext, depth, nodeData.Value);

                    if (depth < path.Length)
                        node.PushDependentNodesToStack(path[^(depth + 1)], traverseStack, depth + 1);
                    else
                        node.PushAllNestedNodesToStack(traverseStack, depth + 1);
                }
            }
        }
    }

    /// <summary>
    /// Обновляет данные в дереве для заданного пути
    /// </summary>
    /// <param name="contextId">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <returns>Если данные найдены и обновлены, возвращается true</returns>
    public bool TryUpdateData(InstanceContextId contextId, Func<TData, (bool success, TData data)> dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var iterator = Path.Backward(contextId);

        return TryUpdateData(in iterator, dataUpdater);
    }

    /// <summary>
    /// Обновляет данные в дереве для заданного пути
    /// </summary>
    /// <param name="id">Путь для обновления данных</param>
    /// <param name="dataUpdater">Метод обновления данных</param>
    /// <returns>Если данные найдены и обновлены, возвращается true</returns>
    public bool TryUpdateData(in InstanceId id, Func<TData, (bool success, TData data)> dataUpdater)
    {
        Guard.ThrowIf.Argument.IsNull(dataUpdater);

        var iterator = Path.Backward(id);

        return TryUpdateData(in iterator, dataUpdater);
    }

    /// <summary>
    /// Walks the path without creating nodes and under the read lock. The data read and write
    /// take the node's SyncRoot. An unsuccessful updater leaves the stored value
    /// unchanged.
    /// </summary>
    private bool TryUpdateData<TNestedEnumerator>(in PathIterator<TNestedEnumerator> pathIterator, Func<TData, (bool success, TData data)> dataUpdater)
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        using (_rwLock.UsingReadLock()) // блокировка _rwLock - внешняя блокировка, использоваться при операциях над всем деревом
        {
            var node = _rootNode;

            foreach (var id in pathIterator)
                if (!node.TryGetNestedContext(id, out node))
                    return false;

            lock (node.SyncRoot)
            {
                if (!node.NodeData.HasValue)
                    return false;

                // The updater runs while the read lock is held, so it must not call a writing method
                // of this tree on the same thread.
                var (success, nodeData) = dataUpdater(node.NodeData.Value);

                if (success)
                    node.NodeData = nodeData;

                return success;
            }
        }
    }

    /// <summary>
    /// Получает данные из дерева для заданного пути
    /// </summary>
    /// <param name="contextId">Путь для получения данных</param>
    /// <param name="data">Данные для получения (если найдены)</param>
    /// <returns>Если данные найдены, возвращается true</returns>
    public bool TryGetData(InstanceContextId contextId, out TData data)
    {
        Guard.ThrowIf.Argument.IsNull(contextId);

        var iterator = Path.Backward(contextId);

        return TryGetData(in iterator, out data);
    }

    /// <summary>
    /// Получает данные из дерева для заданного пути
    /// </summary>
    /// <param name="id">Путь для получения данных</param>
    /// <param name="data">Данные для получения (если найдены)</param>
    /// <returns>Если данные найдены, возвращается true</returns>
    public bool TryGetData(in InstanceId id, out TData data)
    {
        var iterator = Path.Backward(id);

        return TryGetData(in iterator, out data);
    }

    /// <summary>
    /// Returns false both when a node on the path is missing and when the node exists only as a
    /// branch without data. In both cases data is set to default.
    /// </summary>
    private bool TryGetData<TNestedEnumerator>(in PathIterator<TNestedEnumerator> pathIterator, out TData data)
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        using (_rwLock.UsingReadLock()) // блокировка _rwLock - внешняя блокировка, использоваться при операциях над всем деревом
        {
            var node = _rootNode;

            foreach (var id in pathIterator)
                if (!node.TryGetNestedContext(id, out node))
                {
                    data = default;
                    return false;
                }

            if (!node.NodeData.HasValue)
            {
                data = default;
                return false;
            }

            data = node.NodeData.Value;
            return true;
        }
    }


    public delegate TData CreatingDataUpdater(TData? data);

    public delegate TData CreatingDataUpdater<in TCallContext>(TCallContext callContext, TData? data);

    /// <summary>
    /// The updater receives null when the node has no data yet and must return the value to store
    /// along with a result for the caller.
    /// </summary>
    public delegate (TResult result, TData data) CreatingDataUpdater<in TCallContext, TResult>(TCallContext callContext, TData? data);

    public delegate void NodeHandler(int depth, TData nodeData);

    public delegate void NodeHandler<in TCallContext>(TCallContext callContext, int depth, TData nodeData);

    /// <summary>
    /// Returning null removes the data and makes the node a candidate for pruning.
    /// </summary>
    public delegate TData? RemovingDataUpdater(TData data);

    public delegate TData? RemovingDataUpdater<in TCallContext>(TCallContext callContext, TData data);

    public delegate bool TraverseBreaker(int depth);

    public delegate bool TraverseBreaker<in TCallContext>(TCallContext callContext, int depth);
}
