/*
 * Represents an immutable, ordered sequence of RepositoryObjectId values as a window over a shared
 * tree of ContextPathNode objects. Each path stores only its top node, its bottom node and its
 * length, and the elements between them are reached by walking Parent links up from the bottom.
 * All paths are built through one static ContextPathsForest, which keeps a first node per id,
 * reuses an existing child when a path is extended, and creates a duplicate node with the same id
 * only when the mapped node is already attached elsewhere, so paths with a common prefix share
 * nodes. Take, Skip and joins whose nodes are already linked only make new windows and create no
 * nodes. BackwardIterator enumerates bottom-up by following parents, while ForwardIterator copies
 * the window into a pooled array to read it top-down.
 */
using Galmeria.Functional;

using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.DataProvider;

/// <summary>
/// Equality and hashing go by the id values, not by node identity, so paths that reach the same ids
/// through different nodes compare and hash equal.
/// </summary>
public readonly struct ContextPath : IEquatable<ContextPath>
{
    /// <summary>
    /// The default value, with both nodes null and Length 0. Every empty path has this state,
    /// whether it comes from this field, from default or from an empty array, so First, Last and At
    /// on it fail through the guards.
    /// </summary>
    public static readonly ContextPath EmptyContextPath = new ContextPath();
    /// <summary>
    /// A single forest shared by every ContextPath in the process. Its node map and tree links are
    /// changed by concurrent callers, which is why the joining code below takes locks on nodes.
    /// </summary>
    private static readonly ContextPathsForest Forest = new ContextPathsForest();
    /// <summary>
    /// ToString sizes its buffer from this delimiter's length, so the two must agree.
    /// </summary>
    private const string IdsDelimiter = ", ";

    /// <summary>
    /// _top is the node at index 0 and _bottom the node at index Length - 1. Walking Parent from
    /// _bottom exactly Length - 1 times reaches _top. _top may itself have a parent, because a path
    /// can be a window in the middle of a longer chain.
    /// </summary>
    private readonly ContextPathNode? _top;
    private readonly ContextPathNode? _bottom;

    /// <summary>
    /// Fails through the guard on an empty path, so callers must check IsEmpty or Length before
    /// using it.
    /// </summary>
    private ContextPathNode Top
    {
        get
        {
            Guard.ThrowIf.Field.IsNull(_top);

            return _top;
        }
    }

    private ContextPathNode Bottom
    {
        get
        {
            Guard.ThrowIf.Field.IsNull(_bottom);

            return _bottom;
        }
    }

    public int Length { get; }

    public bool IsEmpty => Length == 0;

    /// <summary>
    /// Builds the chain through the forest and reuses nodes already created for the same prefix. An
    /// empty array gives an empty path.
    /// </summary>
    public ContextPath(RepositoryObjectId[] path)
    {
        _top = null;
        _bottom = null;
        Length = default;

        Guard.ThrowIf.Argument.IsNull(path);

        (_top, _bottom, Length) = Forest.CreateContextPath(path);
    }

    /// <summary>
    /// Wraps nodes that the caller has already linked. It checks only that length is positive, not
    /// that Length - 1 parent steps from bottom reach top, so every caller must keep that rule.
    /// Empty paths are never built here.
    /// </summary>
    private ContextPath(ContextPathNode top, ContextPathNode bottom, int length)
    {
        _top = null;
        _bottom = null;
        Length = default;

        Guard.ThrowIf.Argument.NegativeOrZero(length);

        _top = top;
        _bottom = bottom;
        Length = length;
    }

    public ContextPath AppendToTop(in ContextPath path)
    {
        // AppendToTop has same behaviour as JoinPaths
        return Forest.JoinPaths(path, this);
    }

    /// <summary>
    /// Returns a new path with data in front of the first element; this path is left unchanged.
    /// </summary>
    public ContextPath AppendToTop(RepositoryObjectId data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        return Forest.AppendToTop(this, data);
    }

    /// <summary>
    /// Returns a new path with data after the last element. The new bottom becomes a child of the
    /// current bottom, and an existing child with that id is reused.
    /// </summary>
    public ContextPath PushToTail(RepositoryObjectId data)
    {
        Guard.ThrowIf.Argument.IsNull(data);

        return Forest.PushToTail(this, data);
    }

    /// <summary>
    /// Keeps the first count elements by ending the window at node count - 1, so no nodes are
    /// allocated. For example, Take(2) on a path of length 4 gives top through node 1 with length
    /// 2. Take(0) returns the empty path, because the private constructor rejects a zero length.
    /// </summary>
    public ContextPath Take(int count)
    {
        Guard.ThrowIf.Argument.OutOfRange(count, 0, Length);

        if (count == 0)
        {
            return EmptyContextPath;
        }

        return new ContextPath(Top, GetNode(count - 1), count);
    }

    /// <summary>
    /// Drops the first count elements by starting the window at node count. Skip(Length) returns
    /// the empty path for the same reason as Take(0).
    /// </summary>
    public ContextPath Skip(int count)
    {
        Guard.ThrowIf.Argument.OutOfRange(count, 0, Length);

        if (count == Length)
        {
            return EmptyContextPath;
        }

        return new ContextPath(GetNode(count), Bottom, Length - count);
    }

    public RepositoryObjectId First() => Top.Data;

    public RepositoryObjectId Last() => Bottom.Data;

    /// <summary>
    /// Takes up to Length - 2 parent steps, because GetNode walks up from the bottom; only the two
    /// ends are read directly.
    /// </summary>
    public RepositoryObjectId At(int index) => GetNode(index).Data;

    /// <summary>
    /// Walks both paths bottom-up through EqualRanges, so two empty paths are equal.
    /// </summary>
    public bool Equals(ContextPath other)
    {
        var forward = Backward();
        var otherForward = other.Backward();

        return forward.EqualRanges(otherForward);
    }

    /// <summary>
    /// Compares the end nodes by identity. The two ends fix the whole chain between them, so the
    /// same ends mean the same elements.
    /// </summary>
    private bool EqualNodes(in ContextPath other) => ReferenceEquals(_top, other._top) && ReferenceEquals(_bottom, other._bottom);

    public override bool Equals(object? obj) => obj is ContextPath path && Equals(path);

    public static bool operator ==(in ContextPath left, in ContextPath right) => left.Equals(right);

    public static bool operator !=(in ContextPath left, in ContextPath right) => !left.Equals(right);

    public override int GetHashCode() => CalculateHashCode();

    /// <summary>
    /// Seeds the hash with Length and then folds in each id from bottom to top. For a path a, b, c
    /// the order is 3, then c and b inside the loop, then a after it. An empty path hashes to 0,
    /// which agrees with all empty paths being equal.
    /// </summary>
    private int CalculateHashCode()
    {
        if (IsEmpty)
        {
            return 0;
        }

        var hashCode = Length.GetHashCode();

        var currentNode = Bottom;
        // The loop stops one step short, so it never reads Parent of the top node, which may have
        // no parent.
        for (int i = 0; i < Length - 1; i++)
        {
            hashCode = HashHelpers.Combine(hashCode, currentNode.Data.GetHashCode());

            currentNode = currentNode.Parent;
        }

        return HashHelpers.Combine(hashCode, currentNode.Data.GetHashCode());
    }

    /// <summary>
    /// Enumerates top-down. Each enumerator rents a buffer, so it must be disposed; foreach does
    /// this.
    /// </summary>
    public ForwardIterator Forward() => new ForwardIterator(this);

    /// <summary>
    /// Enumerates bottom-up by following Parent links, with no buffer.
    /// </summary>
    public BackwardIterator Backward() => new BackwardIterator(this);

    /// <summary>
    /// Writes all ids in top-to-bottom order into data[0..Length).
    /// </summary>
    private void CopyTo(Span<RepositoryObjectId> data)
    {
        PartialCopyTo(skip: 0, take: Length, data);
    }

    /// <summary>
    /// Copies the elements from skip to skip + take - 1 into data[0..take) in top-down order. Links
    /// only point upward, so it starts at the last wanted node and fills the span from its end back
    /// to index 0.
    /// </summary>
    private void PartialCopyTo(int skip, int take, Span<RepositoryObjectId> data)
    {
        Guard.ThrowIf.Argument.OutOfRange(skip, 0, Length);
        Guard.ThrowIf.Argument.OutOfRange(take, 0, Length - skip);

        if (take == 0)
        {
            return;
        }

        Guard.ThrowIf.Precondition.Failed(
            data.Length >= take,
            $"Not enough space in the Span: {data.Length} is less than {take}");

        // For example, skip 1 and take 3 on a path of 5 start at node 3. The loop writes data[2]
        // and data[1], and the final step writes node 1 into data[0].
        var startFromIndex = skip + take - 1;
        var node = GetNode(startFromIndex);
        for (int i = startFromIndex; i > skip; i--)
        {
            data[i - skip] = node.Data;
            node = node.Parent;
        }

        // This write sits outside the loop so that Parent is never read above the first wanted
        // node, which may be the top.
        data[0] = node.Data;
    }

    /// <summary>
    /// Steps up Length - 1 - index parents from the bottom; index 1 of 5, for example, takes 3
    /// steps. Index 0 and the last index are returned directly.
    /// </summary>
    private ContextPathNode GetNode(int index)
    {
        Guard.ThrowIf.Argument.OutOfRange(index, 0, Length - 1);

        if (index == 0)
        {
            return Top;
        }

        if (index == Length - 1)
        {
            return Bottom;
        }

        var node = Bottom;
        for (int i = 0; i < Length - 1 - index; i++)
        {
            node = node.Parent;
        }

        return node;
    }

    /// <summary>
    /// Joins the ids top-first with ", " into one exactly sized string. A first pass sums each id's
    /// formatted length plus Length - 1 delimiters, and string.Create then fills that buffer.
    /// </summary>
    public override string ToString()
    {
        if (IsEmpty)
        {
            return string.Empty;
        }

        var idsDelimitersTotalLength = IdsDelimiter.Length * (Length - 1);
        var idsTotalLength = 0;
        foreach (var id in Backward())
        {
            var singleIdLength = RepositoryObjectIdFormatter.CalculateStringLength(id);
            idsTotalLength += singleIdLength;
        }

        var totalSize = idsDelimitersTotalLength + idsTotalLength;

        // The writer walks bottom-up, so it fills the span from the end. It moves freeSpace back
        // by an id's length and writes the id there, then writes a delimiter before it unless the
        // top has been reached. For ids a, bb, c the total is 8 characters: c lands at 7, ", " at
        // 5, bb at 3, ", " at 1 and a at 0. This relies on TryFormat writing exactly
        // CalculateStringLength characters.
        return string.Create(
            totalSize,
            this,
            static (span, path) =>
            {
                var freeSpace = span.Length;
                var delimitersLeft = path.Length - 1;

                foreach (var id in path.Backward())
                {
                    freeSpace -= RepositoryObjectIdFormatter.CalculateStringLength(id);
                    RepositoryObjectIdFormatter.TryFormat(id, span[freeSpace..]);

                    if (delimitersLeft == 0)
                    {
                        continue;
                    }

                    freeSpace -= IdsDelimiter.Length;
                    IdsDelimiter.CopyTo(span[freeSpace..]);

                    delimitersLeft--;
                }
            });
    }

    /// <summary>
    /// A bottom-up view of a path. _skip counts the elements dropped from the bottom, and _take is
    /// how many are then yielded going up.
    /// </summary>
    public readonly struct BackwardIterator
    {
        private readonly ContextPath _path;
        private readonly int _skip;
        private readonly int _take;

        internal BackwardIterator(in ContextPath path)
        {
            _path = path;
            _skip = 0;
            _take = path.Length;
        }

        private BackwardIterator(in ContextPath path, int skip, int take)
        {
            _path = path;
            _skip = skip;
            _take = take;
        }

        /// <summary>
        /// Drops count more elements from the bottom end of the view; count may be at most the
        /// current _take.
        /// </summary>
        public BackwardIterator Skip(int count)
        {
            Guard.ThrowIf.Argument.OutOfRange(count, min: 0, _take);

            return new BackwardIterator(_path, skip: _skip + count, take: _take - count);
        }

        /// <summary>
        /// Limits the view to the next count elements from its current start.
        /// </summary>
        public BackwardIterator Take(int count)
        {
            Guard.ThrowIf.Argument.OutOfRange(count, min: 0, _take);

            return new BackwardIterator(_path, _skip, take: count);
        }

        public BackwardEnumerator GetEnumerator() => new BackwardEnumerator(this);

        /// <summary>
        /// Different counts are unequal without a walk. The same start offset over the same end
        /// nodes is equal without a walk. Any other case compares the ids pair by pair.
        /// </summary>
        public bool EqualRanges(in BackwardIterator other)
        {
            if (_take != other._take)
            {
                return false;
            }

            if (_skip == other._skip && _path.EqualNodes(in other._path))
            {
                return true;
            }

            return ForEachPairPrivate(other, static (dataFromThis, dataFromOther) => dataFromThis.Equals(dataFromOther));
        }

        /// <summary>
        /// Returns true only when predicate holds for every pair in bottom-up order, and stops at
        /// the first false. Both iterators must have the same count.
        /// </summary>
        public bool ForEachPair(in BackwardIterator other, Func<RepositoryObjectId, RepositoryObjectId, bool> predicate)
        {
            Guard.ThrowIf.Argument.IsNull(predicate);

            return ForEachPairPrivate(other, predicate);
        }

        private bool ForEachPairPrivate(in BackwardIterator other, Func<RepositoryObjectId, RepositoryObjectId, bool> predicate)
        {
            Guard.ThrowIf.Precondition.Failed(_take == other._take, "Iterators have different count of elements.");

            using var selfEnumerator = GetEnumerator();
            using var otherEnumerator = other.GetEnumerator();

            // Both enumerators advance together. With equal counts they finish on the same step,
            // so the short-circuit && leaves no element of either side unchecked.
            while (selfEnumerator.MoveNext() && otherEnumerator.MoveNext())
            {
                if (!predicate(selfEnumerator.Current, otherEnumerator.Current))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// _currentIndex is -1 before the first MoveNext and reaches _count when the walk ends; it
        /// then stays at _count, so later calls keep returning false.
        /// </summary>
        public struct BackwardEnumerator : IEnumerator<RepositoryObjectId>
        {
            private readonly ContextPathNode? _startNode;
            private ContextPathNode? _currentNode;
            private int _currentIndex;
            private readonly int _count;

            private readonly ContextPathNode CurrentNode
            {
                get
                {
                    Guard.ThrowIf.Field.IsNull(_currentNode);

                    return _currentNode;
                }
            }

            internal BackwardEnumerator(in BackwardIterator iterator)
            {
                // The start node is the bottom of the view, Length - 1 - _skip from the top. When
                // there is nothing to take, no node is looked up, so GetNode's range guard never
                // runs on an empty path.
                _startNode = iterator._take == 0 ? null : iterator._path.GetNode(iterator._path.Length - 1 - iterator._skip);
                _currentNode = default;
                _currentIndex = -1;
                _count = iterator._take;
            }

            public bool MoveNext()
            {
                if (_currentIndex == _count)
                {
                    return false;
                }

                _currentIndex += 1;
                if (_currentIndex == _count)
                {
                    return false;
                }

                // The first step yields the start node and each later step its parent. The _count
                // check above means Parent is never read beyond the last node yielded.
                _currentNode = _currentIndex == 0 ? _startNode : CurrentNode.Parent;

                return true;
            }

            /// <summary>
            /// Rewinds to before the start. The start node is kept, so the walk can be repeated.
            /// </summary>
            public void Reset()
            {
                _currentIndex = -1;
                _currentNode = null;
            }

            public readonly RepositoryObjectId Current => CurrentNode.Data;

            readonly object? IEnumerator.Current => Current;

            public readonly void Dispose()
            {
            }
        }
    }

    /// <summary>
    /// A top-down view of a path, where _skip counts the elements dropped from the top.
    /// </summary>
    public readonly struct ForwardIterator
    {
        private readonly ContextPath _path;
        private readonly int _skip;
        private readonly int _take;

        internal ForwardIterator(in ContextPath path)
        {
            _path = path;
            _skip = 0;
            _take = path.Length;
        }

        private ForwardIterator(in ContextPath path, int skip, int take)
        {
            _path = path;
            _skip = skip;
            _take = take;
        }

        public ForwardIterator Skip(int count)
        {
            Guard.ThrowIf.Argument.OutOfRange(count, min: 0, _path.Length - _skip);

            return new ForwardIterator(_path, skip: _skip + count, take: _take - count);
        }

        public ForwardIterator Take(int count)
        {
            Guard.ThrowIf.Argument.OutOfRange(count, min: 0, _take);

            return new ForwardIterator(_path, _skip, take: count);
        }

        public ForwardEnumerator GetEnumerator() => new ForwardEnumerator(this);

        /// <summary>
        /// Copies the view into an array when it is constructed, because nodes cannot be walked
        /// downward, and then reads that array by index.
        /// </summary>
        public struct ForwardEnumerator : IEnumerator<RepositoryObjectId>
        {
            /// <summary>
            /// A pool private to this enumerator type, separate from the shared pool that the
            /// forest uses.
            /// </summary>
            private static readonly ArrayPool<RepositoryObjectId> ArrayPool = ArrayPool<RepositoryObjectId>.Create();

            private readonly int _length;
            private readonly RepositoryObjectId[] _nodesData;
            private int _currentIndex;

            internal ForwardEnumerator(in ForwardIterator iterator)
            {
                _length = iterator._take;
                // A rented array may be longer than _length; only its first _length slots are
                // read.
                _nodesData = ArrayPool.Rent(_length);
                iterator._path.PartialCopyTo(iterator._skip, iterator._take, _nodesData);
                _currentIndex = -1;
            }

            public bool MoveNext()
            {
                if (_currentIndex == _length)
                {
                    return false;
                }

                _currentIndex += 1;

                return _currentIndex < _length;
            }

            public void Reset()
            {
                _currentIndex = -1;
            }

            public readonly RepositoryObjectId Current => _nodesData[_currentIndex];

            readonly object? IEnumerator.Current => Current;

            /// <summary>
            /// Returns the buffer to the pool, after which the enumerator must not be read.
            /// </summary>
            public readonly void Dispose() => ArrayPool.Return(_nodesData);
        }
    }

    /// <summary>
    /// Owns the creation and linking of nodes. _nodeByData holds the first node made for each id.
    /// That node is attached as a child the first time it is needed; later needs for the same id
    /// under another parent get a new node with the same id. One id can therefore appear in many
    /// nodes, but each parent has at most one child per id.
    /// </summary>
    private sealed class ContextPathsForest
    {
        /// <summary>
        /// Scratch buffers used to copy a tail in JoinNonEmptyPathsSlow.
        /// </summary>
        private static readonly ArrayPool<RepositoryObjectId> ForestArrayPool = ArrayPool<RepositoryObjectId>.Shared;

        private readonly NonBlocking.ConcurrentDictionary<RepositoryObjectId, ContextPathNode> _nodeByData = new NonBlocking.ConcurrentDictionary<RepositoryObjectId, ContextPathNode>();

        /// <summary>
        /// The first node comes from the map and may already sit under some parent, which is
        /// allowed because a path is only a window. Each later id is placed under the node before
        /// it.
        /// </summary>
        public (ContextPathNode? Top, ContextPathNode? Bottom, int Length) CreateContextPath(RepositoryObjectId[] path)
        {
            Guard.ThrowIf.Argument.IsNull(path);

            if (path.Length == 0)
            {
                return (null, null, 0);
            }

            var top = GetOrCreateNode(path[0]);
            var bottom = JoinTail(top, path.AsSpan(start: 1, length: path.Length - 1));

            return (top, bottom, path.Length);
        }

        /// <summary>
        /// Concatenates head and then tail. When tail's top already hangs under head's bottom, the
        /// result is just the wider window; otherwise the slow path links or rebuilds the tail.
        /// </summary>
        public ContextPath JoinPaths(in ContextPath head, in ContextPath tail)
        {
            if (head.IsEmpty)
            {
                return tail;
            }

            if (tail.IsEmpty)
            {
                return head;
            }

            if (PathsJoinedAlready(head, tail))
            {
                return new ContextPath(head.Top, tail.Bottom, length: tail.Length + head.Length);
            }

            return JoinNonEmptyPathsSlow(head, tail);
        }

        /// <summary>
        /// Prepends one id. When the top's parent already holds that id, the window grows upward by
        /// one node; otherwise a one-node head is joined in front through the slow path.
        /// </summary>
        public ContextPath AppendToTop(in ContextPath path, RepositoryObjectId data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            if (path.IsEmpty)
            {
                return CreateSingleNodePath(data);
            }

            if (TopJoinedAlready(data, path))
            {
                var topParent = path.Top.Parent;

                return new ContextPath(topParent, path.Bottom, path.Length + 1);
            }

            var head = CreateSingleNodePath(data);

            return JoinNonEmptyPathsSlow(head, path);
        }

        /// <summary>
        /// Never copies the existing path; only one node is found or created below the bottom.
        /// </summary>
        public ContextPath PushToTail(in ContextPath path, RepositoryObjectId data)
        {
            Guard.ThrowIf.Argument.IsNull(data);

            if (path.IsEmpty)
            {
                return CreateSingleNodePath(data);
            }

            var newBottom = JoinDataBelow(path.Bottom, data);

            return new ContextPath(path.Top, newBottom, path.Length + 1);
        }

        /// <summary>
        /// Returns the map's node for the id and creates it on first use.
        /// </summary>
        private ContextPathNode GetOrCreateNode(RepositoryObjectId data)
        {
            var node = _nodeByData.GetOrAdd(data, key => CreateNode(key));

            Guard.ThrowIf.Variable.IsNull(node);

            return node;
        }

        private static ContextPathNode CreateNode(RepositoryObjectId data) => new ContextPathNode(data);

        private static ContextPathNode CreateNodeWithSameData(ContextPathNode node) => new ContextPathNode(node.Data);

        private ContextPath CreateSingleNodePath(RepositoryObjectId data)
        {
            var node = GetOrCreateNode(data);

            return new ContextPath(node, node, 1);
        }

        /// <summary>
        /// Compares node references: true only when tail's top is linked directly under head's
        /// bottom.
        /// </summary>
        private static bool PathsJoinedAlready(in ContextPath head, in ContextPath tail)
        {
            var tailTop = tail.Top;

            return tailTop.HasParent && ReferenceEquals(tailTop.Parent, head.Bottom);
        }

        /// <summary>
        /// Compares by id value, not node identity, because any parent of tail's top that holds the
        /// new id is the node to extend to.
        /// </summary>
        private static bool TopJoinedAlready(RepositoryObjectId newTopData, in ContextPath tail)
        {
            var tailTop = tail.Top;

            return tailTop.HasParent && tailTop.Parent.Data.Equals(newTopData);
        }

        /// <summary>
        /// Finds or creates the child of nodeJoinTo that holds data. A lookup under the read lock
        /// serves the common case. On a miss it takes the children lock for writing and looks
        /// again, because another thread may have added the child between the two locks.
        /// </summary>
        private ContextPathNode JoinDataBelow(ContextPathNode nodeJoinTo, RepositoryObjectId data)
        {
            using (nodeJoinTo.UsingChildrenReadLock())
            {
                if (nodeJoinTo.TryGetChild(data, out var existingChildBeforeLock))
                {
                    Guard.ThrowIf.Variable.IsNull(existingChildBeforeLock);

                    return existingChildBeforeLock;
                }
            }

            using (nodeJoinTo.UsingChildrenWriteLock())
            {
                if (nodeJoinTo.TryGetChild(data, out var existingChildUnderLock))
                {
                    Guard.ThrowIf.Variable.IsNull(existingChildUnderLock);

                    return existingChildUnderLock;
                }

                // The map's node can be adopted only while it has no parent. Otherwise a new node
                // with the same id is made; no other thread can see that node yet, so it needs no
                // parent lock.
                var nodeToJoin = GetOrCreateNode(data);
                if (nodeToJoin.HasParent)
                {
                    var newNodeWithSameData = CreateNodeWithSameData(nodeToJoin);

                    nodeJoinTo.Adopt(newNodeWithSameData);

                    return newNodeWithSameData;
                }

                // Another thread holding a different parent's write lock may be adopting the same
                // map node, so the parent lock serializes them and HasParent is checked again
                // under it. Locks are taken in the same order as in JoinNonEmptyPathsSlow: the
                // parent's children lock first, then the child's parent lock.
                using (nodeToJoin.UsingParentLock())
                {
                    var finalNodeToAdopt = nodeToJoin.HasParent ? CreateNodeWithSameData(nodeToJoin) : nodeToJoin;

                    nodeJoinTo.Adopt(finalNodeToAdopt);

                    return finalNodeToAdopt;
                }
            }
        }

        /// <summary>
        /// Places each id under the previous node in turn and returns the last node, or node itself
        /// when the tail is empty.
        /// </summary>
        private ContextPathNode JoinTail(ContextPathNode node, ReadOnlySpan<RepositoryObjectId> tail)
        {
            var currentNode = node;

            foreach (var data in tail)
            {
                currentNode = JoinDataBelow(currentNode, data);
            }

            return currentNode;
        }

        /// <summary>
        /// Under head bottom's children write lock and tail top's parent lock, it first checks the
        /// link again. If tail's top has no parent and head's bottom has no child with its id, it
        /// adopts tail's top, which attaches the whole tail chain in one step. Otherwise it
        /// releases the locks and rebuilds the tail below head's bottom id by id, so the result may
        /// use different nodes from the tail.
        /// </summary>
        private ContextPath JoinNonEmptyPathsSlow(in ContextPath nonEmptyHead, in ContextPath nonEmptyTail)
        {
            var nodeJoinTo = nonEmptyHead.Bottom;
            var tailTop = nonEmptyTail.Top;

            using (nodeJoinTo.UsingChildrenWriteLock())
                using (tailTop.UsingParentLock())
                {
                    if (PathsJoinedAlready(nonEmptyHead, nonEmptyTail))
                    {
                        return new ContextPath(nonEmptyHead.Top, nonEmptyTail.Bottom, length: nonEmptyHead.Length + nonEmptyTail.Length);
                    }

                    if (!tailTop.HasParent && !nodeJoinTo.ContainsChild(tailTop.Data))
                    {
                        nodeJoinTo.Adopt(tailTop);

                        return new ContextPath(nonEmptyHead.Top, nonEmptyTail.Bottom, length: nonEmptyHead.Length + nonEmptyTail.Length);
                    }
                }

            // The ids are copied out first because the tail's elements can only be reached
            // bottom-up, while JoinTail needs them top-down.
            var tailDataCopy = ForestArrayPool.Rent(nonEmptyTail.Length);
            try
            {
                nonEmptyTail.CopyTo(tailDataCopy);
                var node = JoinTail(nodeJoinTo, tailDataCopy.AsSpan(0, nonEmptyTail.Length));

                return new ContextPath(nonEmptyHead.Top, node, length: nonEmptyHead.Length + nonEmptyTail.Length);
            }
            finally
            {
                ForestArrayPool.Return(tailDataCopy);
            }
        }
    }
}
