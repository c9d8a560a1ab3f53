using System.Collections;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// What the context trees share: the node contract and the paths that lead to a node. A tree is keyed
/// from the bottom of a path: the first level holds the data object (or the bottom context element),
/// the next the instance above it, and so on up to the top of the context.
/// </summary>
public abstract class ConcurrentContextTreeBase
{
    protected internal interface IContextTreeNode
    {
        /// <summary>
        /// Pushes the children that match the path segment.
        /// </summary>
        void PushDependentNodesToStack(RepositoryObjectId id, Stack<(IContextTreeNode node, int depth)> traverseStack, int depth);

        void PushAllNestedNodesToStack(Stack<(IContextTreeNode node, int depth)> traverseStack, int depth);
    }

    /// <summary>
    /// Collects the result of a search made by a traversal.
    /// </summary>
    protected internal sealed class FinderContext<TData>
    {
        public bool Found { get; set; }

        public TData? FoundData { get; set; }

        public int FoundAtDepth { get; set; }
    }

    /// <summary>
    /// Makes paths and path iterators from instance ids (context, then the data object) and context ids.
    /// </summary>
    protected internal static class Path
    {
        public static Path<InstanceId> From(in InstanceId id) => new(id.ContextId.RootPathId, id.DataObjectId);

        public static Path<InstanceContextId> From(InstanceContextId contextId)
        {
            Guard.ThrowIf.Argument.IsNull(contextId);

            return new(contextId.RootPathId, null);
        }

        /// <summary>
        /// Iterates the path from its bottom (the data object) up to its top, the order of the tree levels.
        /// </summary>
        public static PathIterator<BackwardEnumerator> Backward(in InstanceId id) =>
            new(new BackwardEnumerator(id.ContextId.RootPathId, id.DataObjectId));

        public static PathIterator<BackwardEnumerator> Backward(InstanceContextId contextId)
        {
            Guard.ThrowIf.Argument.IsNull(contextId);

            return new(new BackwardEnumerator(contextId.RootPathId, null));
        }
    }

    /// <summary>
    /// A path read by index from the top (index 0) to the bottom (index Length - 1).
    /// </summary>
    protected internal readonly struct Path<T>
    {
        private readonly ContextPath _context;
        private readonly RepositoryObjectId? _bottom;

        internal Path(in ContextPath context, RepositoryObjectId? bottom)
        {
            _context = context;
            _bottom = bottom;
        }

        public int Length => _context.Length + (_bottom is null ? 0 : 1);

        public RepositoryObjectId this[int index] =>
            index == _context.Length && _bottom is not null ? _bottom : _context.At(index);
    }

    /// <summary>
    /// A path iterated from its bottom up; foreach and GetEnumerator give the enumerator it was made with.
    /// </summary>
    protected internal readonly struct PathIterator<TNestedEnumerator>
        where TNestedEnumerator : struct, IEnumerator<RepositoryObjectId>
    {
        private readonly TNestedEnumerator _enumerator;

        internal PathIterator(TNestedEnumerator enumerator)
        {
            _enumerator = enumerator;
        }

        public TNestedEnumerator GetEnumerator() => _enumerator;
    }

    /// <summary>
    /// Gives the bottom element (when there is one), then the context from its bottom to its top.
    /// </summary>
    protected internal struct BackwardEnumerator : IEnumerator<RepositoryObjectId>
    {
        private readonly RepositoryObjectId? _bottom;
        private ContextPath.BackwardIterator.BackwardEnumerator _contextEnumerator;
        private bool _bottomPassed;
        private RepositoryObjectId? _current;

        internal BackwardEnumerator(in ContextPath context, RepositoryObjectId? bottom)
        {
            _bottom = bottom;
            _contextEnumerator = context.Backward().GetEnumerator();
            _bottomPassed = bottom is null;
            _current = null;
        }

        public readonly RepositoryObjectId Current => _current ?? throw new InvalidOperationException("Enumeration has not started.");

        readonly object IEnumerator.Current => Current;

        public bool MoveNext()
        {
            if (!_bottomPassed)
            {
                _bottomPassed = true;
                _current = _bottom;
                return true;
            }

            if (_contextEnumerator.MoveNext())
            {
                _current = _contextEnumerator.Current;
                return true;
            }

            return false;
        }

        public void Reset() => throw new NotSupportedException();

        public void Dispose() => _contextEnumerator.Dispose();
    }
}
