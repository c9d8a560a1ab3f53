/*
 * Keeps the active projected edges of a sweep line in order, using a red-black tree keyed by each
 * edge's cached X at the current sweep Y, with ties broken by cached slope. A dictionary maps each
 * edge to its node, so removal and neighbor lookup need no search. Prev and Next pointers thread
 * the nodes in tree order, so GetNeighbors reads adjacent edges directly. Insert places a node by
 * comparison, rebalances, and then links it into that list; Remove unlinks it, splices it out of
 * the tree and repairs colours. UpdateOrder sets the sweep Y and recomputes every cached X without
 * moving any node.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine
{
    /// <summary>
    /// Сбалансированное дерево для sweep line статуса
    /// Использует красно-черное дерево для гарантии O(log n) для всех операций
    /// </summary>
    public sealed class TreeSweepLineStatus : ISweepLineStatus
    {
        /// <summary>
        /// Tree node that is also an element of a doubly linked list in tree order, through Prev
        /// and Next.
        /// </summary>
        private sealed class EdgeNode
        {
            public ProjectedEdge Edge { get; }
            /// <summary>
            /// X of the edge at the sweep Y last applied, either at insert time or by UpdateOrder;
            /// tree placement compares this value.
            /// </summary>
            public float CachedX { get; set; }
            public EdgeNode Left { get; set; }
            public EdgeNode Right { get; set; }
            public EdgeNode Parent { get; set; }
            /// <summary>
            /// New nodes start red, as red-black insertion expects; FixTreeAfterInsertion then
            /// repairs any red parent and red child pair.
            /// </summary>
            public bool IsRed { get; set; }
            /// <summary>
            /// Prev and Next are the in-order predecessor and successor, or null at either end of
            /// the order.
            /// </summary>
            public EdgeNode Prev { get; set; }
            public EdgeNode Next { get; set; }

            public EdgeNode(ProjectedEdge edge)
            {
                Edge = edge;
                IsRed = true;
                // Slope is read once here and used only as the tie-breaker in CompareNodes.
                CachedSlope = edge.Slope;
            }

            // Кешируемые значения для быстрого сравнения
            public float CachedSlope { get; }
        }

        /// <summary>
        /// Maps each active edge to its node; Count reads it, and lookups use ProjectedEdge's
        /// equality and hash code.
        /// </summary>
        private readonly Dictionary<ProjectedEdge, EdgeNode> _nodeMap = new();
        private EdgeNode? _root;
        /// <summary>
        /// Tolerance under which two cached X values count as equal; float spacing near 1 is about
        /// 1.19e-7, so for magnitudes of 1 or more only exactly equal X values fall within it.
        /// </summary>
        private const float Epsilon = 1e-7f;
        /// <summary>
        /// Starts at 0, so edges inserted before the first UpdateOrder are placed by their X at Y =
        /// 0.
        /// </summary>
        private float _currentY;

        public int Count => _nodeMap.Count;

        public void Insert(ProjectedEdge edge)
        {
            // CachedX must be set before placement, because InsertNode compares on it.
            var node = new EdgeNode(edge)
            {
                CachedX = edge.InterpolateX(_currentY)
            };

            // The first node becomes a black root; it has no neighbors, so its Prev and Next stay
            // null.
            if (_root == null)
            {
                _root = node;
                _root.IsRed = false;
                _nodeMap.Add(edge, node);
                return;
            }

            // The node is placed and rebalanced first and only then linked into the list;
            // rotations keep the in-order sequence, so the neighbors found afterwards are correct.
            // A duplicate edge makes Dictionary.Add throw.
            InsertNode(node);
            _nodeMap.Add(edge, node);
            UpdateInOrderLinks(node);
        }

        public void Remove(ProjectedEdge edge)
        {
            // An edge that is not present is ignored.
            if (!_nodeMap.TryGetValue(edge, out var node))
                return;

            RemoveNode(node);
            _nodeMap.Remove(edge);
        }

        public ProjectedEdge?[] GetNeighbors(ProjectedEdge edge)
        {
            // Slot 0 receives the preceding edge and slot 1 the following one; either stays null
            // at an end of the order or when the edge is not present.
            var result = new ProjectedEdge?[2];
            if (_nodeMap.TryGetValue(edge, out var node))
            {
                // Теперь возвращаем соседей без пересчета X
                if (node.Prev != null) result[0] = node.Prev.Edge;
                if (node.Next != null) result[1] = node.Next.Edge;
            }
            return result;
        }

        public void UpdateOrder(float sweepLineY)
        {
            // Обновляем кешированные X-координаты без перестроения дерева
            _currentY = sweepLineY;
            // Visits every active edge, so the call costs O(n); later inserts compare against
            // these refreshed values.
            foreach (var node in _nodeMap.Values)
            {
                node.CachedX = node.Edge.InterpolateX(sweepLineY);
            }
            RebuildTreeIfNeeded();
        }

        private void InsertNode(EdgeNode node)
        {
            // Plain binary-search descent: smaller keys go left, while equal or greater keys go
            // right, so an equal key lands after existing equal ones in order.
            EdgeNode? current = _root;
            EdgeNode? parent = null;

            while (current != null)
            {
                parent = current;
                current = CompareNodes(node, current) < 0 ? current.Left : current.Right;
            }

            node.Parent = parent;
            // Reached only with a non-empty tree, because Insert handles the empty case, so parent
            // is non-null here; the comparison is repeated to pick the side.
            if (CompareNodes(node, parent!) < 0)
                parent!.Left = node;
            else
                parent!.Right = node;

            FixTreeAfterInsertion(node);
        }

        private void RemoveNode(EdgeNode node)
        {
            // Обновляем связи соседей
            if (node.Prev != null) node.Prev.Next = node.Next;
            if (node.Next != null) node.Next.Prev = node.Prev;

            // originalColor ends as the colour of the node that actually leaves its tree position:
            // the node itself, or its successor when the node has two children. Taking a black
            // node out shortens a path's black height and calls for a fix-up.
            var originalColor = node.IsRed;
            EdgeNode? child;
            EdgeNode? parent;

            // With at most one child, that child, or null, takes the node's place.
            if (node.Left == null || node.Right == null)
            {
                child = node.Left ?? node.Right;
                parent = node.Parent;

                TransplantNode(node, child);
            }
            else
            {
                // The successor is the leftmost node of the right subtree, so it has no left child
                // and only its right child needs reattaching.
                var successor = FindMinimum(node.Right);
                originalColor = successor.IsRed;
                child = successor.Right;
                parent = successor;

                // When the successor is the direct right child, it keeps its right subtree, so the
                // fix-up starts beneath the successor itself.
                if (successor.Parent == node)
                {
                    if (child != null)
                    {
                        child.Parent = successor;
                        parent = successor;
                    }
                }
                else
                {
                    // Otherwise the successor is detached, its right child takes its old spot, and
                    // it adopts the node's right subtree; the fix-up then starts under the
                    // successor's former parent.
                    parent = successor.Parent;
                    TransplantNode(successor, successor.Right);
                    successor.Right = node.Right;
                    if (successor.Right != null)
                        successor.Right.Parent = successor;
                }

                TransplantNode(node, successor);
                successor.Left = node.Left;
                if (successor.Left != null)
                    successor.Left.Parent = successor;
                // Because the successor takes the node's colour, the only colour loss is at the
                // successor's old position, which originalColor records.
                successor.IsRed = node.IsRed;
            }

            // Taking out a red node changes no black height, so no fix-up is needed.
            if (!originalColor)
            {
                // With a real child, the standard fix-up runs on that child; with none, the empty
                // slot is tracked through its parent, since null has no Parent pointer.
                if (child != null)
                {
                    FixTreeAfterDeletion(child);
                }
                else if (parent != null)
                {
                    FixTreeAfterDeletionNullNode(parent);
                }
            }
        }

        /// <summary>
        /// Puts v into u's slot under u's parent, or makes it the root, and sets v's parent; u's
        /// own child links are left untouched, so callers must reattach subtrees.
        /// </summary>
        private void TransplantNode(EdgeNode u, EdgeNode? v)
        {
            if (u.Parent == null)
                _root = v;
            else if (u == u.Parent.Left)
                u.Parent.Left = v;
            else
                u.Parent.Right = v;

            if (v != null)
                v.Parent = u.Parent;
        }

        /// <summary>
        /// While the parent is red, a red uncle means recolouring and moving up two levels. A black
        /// or missing uncle means one or two rotations, after which the parent is black and the
        /// loop ends.
        /// </summary>
        private void FixTreeAfterInsertion(EdgeNode node)
        {
            // A red parent is never the root, which is kept black, so the grandparent exists here.
            while (node != _root && node.Parent!.IsRed)
            {
                if (node.Parent == node.Parent.Parent!.Left)
                {
                    var uncle = node.Parent.Parent.Right;
                    if (uncle != null && uncle.IsRed)
                    {
                        node.Parent.IsRed = false;
                        uncle.IsRed = false;
                        node.Parent.Parent.IsRed = true;
                        node = node.Parent.Parent;
                    }
                    else
                    {
                        // Inner-child case: a rotation at the parent turns it into the outer case
                        // that follows.
                        if (node == node.Parent.Right)
                        {
                            node = node.Parent;
                            RotateLeft(node);
                        }
                        node.Parent.IsRed = false;
                        node.Parent.Parent.IsRed = true;
                        RotateRight(node.Parent.Parent);
                    }
                }
                else
                {
                    var uncle = node.Parent.Parent.Left;
                    if (uncle != null && uncle.IsRed)
                    {
                        node.Parent.IsRed = false;
                        uncle.IsRed = false;
                        node.Parent.Parent.IsRed = true;
                        node = node.Parent.Parent;
                    }
                    else
                    {
                        if (node == node.Parent.Left)
                        {
                            node = node.Parent;
                            RotateRight(node);
                        }
                        node.Parent.IsRed = false;
                        node.Parent.Parent.IsRed = true;
                        RotateLeft(node.Parent.Parent);
                    }
                }
            }
            // Recolouring can turn the root red, so it is reset to black.
            _root!.IsRed = false;
        }

        /// <summary>
        /// Fix-up for a removed black node that left an empty slot: node stays null to stand for
        /// that slot, nodeParent tracks its parent, and isLeftChild tracks its side. IsBlack treats
        /// null as black, so the loop body runs at least once.
        /// </summary>
        private void FixTreeAfterDeletionNullNode(EdgeNode parent)
        {
            EdgeNode? node = null;
            EdgeNode? nodeParent = parent;
            // The side is read from whichever child slot of parent is empty, checking left first;
            // if both slots are empty it is taken as left.
            bool isLeftChild = (parent.Left == null);

            while (node != _root && IsBlack(node))
            {
                if (isLeftChild)
                {
                    // Случай когда удаляемый узел является левым ребенком
                    var sibling = nodeParent?.Right;
                    // The loop stops with no further changes when there is no sibling.
                    if (sibling == null) break;

                    // Случай 1: Красный брат
                    if (sibling.IsRed)
                    {
                        sibling.IsRed = false;
                        nodeParent!.IsRed = true;
                        RotateLeft(nodeParent);
                        sibling = nodeParent.Right;
                    }

                    if (sibling == null) break;

                    // Случай 2: Оба ребенка брата черные
                    if (IsBlack(sibling.Left) && IsBlack(sibling.Right))
                    {
                        // Reddening the sibling removes one black from its side, so the deficit
                        // moves up to the parent and the loop continues from there.
                        sibling.IsRed = true;
                        node = nodeParent!;
                        nodeParent = node.Parent;
                        // Once node is the root its Parent is null, so this yields false and the
                        // loop ends on node == _root.
                        isLeftChild = node?.Parent?.Left == node;
                    }
                    else
                    {
                        // Случай 3: Правый ребенок брата черный
                        if (IsBlack(sibling.Right))
                        {
                            if (sibling.Left != null)
                                sibling.Left.IsRed = false;
                            // Case 3 rotates at the sibling so that the sibling's outer child is
                            // red, which turns it into case 4.
                            sibling.IsRed = true;
                            RotateRight(sibling);
                            sibling = nodeParent!.Right;
                        }

                        // Случай 4: Красный правый ребенок брата
                        if (sibling != null)
                        {
                            // Case 4 gives the sibling the parent's colour, blackens the parent
                            // and the outer nephew, and rotates at the parent; this restores black
                            // heights, so node is set to the root to leave the loop.
                            sibling.IsRed = nodeParent?.IsRed ?? false;
                            if (nodeParent != null)
                                nodeParent.IsRed = false;
                            if (sibling.Right != null)
                                sibling.Right.IsRed = false;
                            RotateLeft(nodeParent!);
                        }
                        node = _root;
                    }
                }
                else
                {
                    // Случай когда удаляемый узел является правым ребенком
                    var sibling = nodeParent?.Left;
                    // Mirror of the left-side branch, with Left and Right and the rotations
                    // swapped.
                    if (sibling == null) break;

                    // Случай 1: Красный брат
                    if (sibling.IsRed)
                    {
                        sibling.IsRed = false;
                        nodeParent!.IsRed = true;
                        RotateRight(nodeParent);
                        sibling = nodeParent.Left;
                    }

                    if (sibling == null) break;

                    // Случай 2: Оба ребенка брата черные
                    if (IsBlack(sibling.Right) && IsBlack(sibling.Left))
                    {
                        sibling.IsRed = true;
                        node = nodeParent!;
                        nodeParent = node.Parent;
                        isLeftChild = node?.Parent?.Left == node;
                    }
                    else
                    {
                        // Случай 3: Левый ребенок брата черный
                        if (IsBlack(sibling.Left))
                        {
                            if (sibling.Right != null)
                                sibling.Right.IsRed = false;
                            sibling.IsRed = true;
                            RotateLeft(sibling);
                            sibling = nodeParent!.Left;
                        }

                        // Случай 4: Красный левый ребенок брата
                        if (sibling != null)
                        {
                            sibling.IsRed = nodeParent?.IsRed ?? false;
                            if (nodeParent != null)
                                nodeParent.IsRed = false;
                            if (sibling.Left != null)
                                sibling.Left.IsRed = false;
                            RotateRight(nodeParent!);
                        }
                        node = _root;
                    }
                }
            }

            // Устанавливаем текущий узел как черный
            if (node != null)
                node.IsRed = false;
        }

        /// <summary>
        /// Null children count as black, like red-black leaves.
        /// </summary>
        private static bool IsBlack(EdgeNode? node) => node == null || !node.IsRed;

        /// <summary>
        /// A red sibling is first rotated into a black one. A black sibling with black children is
        /// reddened and the deficit moves up. Otherwise one or two rotations settle it, and node is
        /// set to the root to end the loop.
        /// </summary>
        private void FixTreeAfterDeletion(EdgeNode node)
        {
            while (node != _root && !node.IsRed)
            {
                // Добавляем проверку на null для Parent
                if (node.Parent == null) break;

                if (node == node.Parent.Left)
                {
                    var sibling = node.Parent.Right;
                    // Добавляем проверку на null для sibling
                    if (sibling == null) break;

                    if (sibling.IsRed)
                    {
                        sibling.IsRed = false;
                        node.Parent.IsRed = true;
                        RotateLeft(node.Parent);
                        sibling = node.Parent.Right;
                        // Проверяем sibling после ротации
                        if (sibling == null) break;
                    }

                    if (IsBlack(sibling.Left) && IsBlack(sibling.Right))
                    {
                        sibling.IsRed = true;
                        node = node.Parent;
                    }
                    else
                    {
                        if (IsBlack(sibling.Right))
                        {
                            if (sibling.Left != null)
                                sibling.Left.IsRed = false;
                            sibling.IsRed = true;
                            RotateRight(sibling);
                            sibling = node.Parent.Right;
                        }

                        if (sibling != null)
                        {
                            sibling.IsRed = node.Parent.IsRed;
                            node.Parent.IsRed = false;
                            if (sibling.Right != null)
                                sibling.Right.IsRed = false;
                            RotateLeft(node.Parent);
                        }
                        node = _root;
                    }
                }
                else
                {
                    var sibling = node.Parent.Left;
                    // Добавляем проверку на null для sibling
                    if (sibling == null) break;

                    if (sibling.IsRed)
                    {
                        sibling.IsRed = false;
                        node.Parent.IsRed = true;
                        RotateRight(node.Parent);
                        sibling = node.Parent.Left;
                        // Проверяем sibling после ротации
                        if (sibling == null) break;
                    }

                    if (IsBlack(sibling.Right) && IsBlack(sibling.Left))
                    {
                        sibling.IsRed = true;
                        node = node.Parent;
                    }
                    else
                    {
                        if (IsBlack(sibling.Left))
                        {
                            if (sibling.Right != null)
                                sibling.Right.IsRed = false;
                            sibling.IsRed = true;
                            RotateLeft(sibling);
                            sibling = node.Parent.Left;
                        }

                        if (sibling != null)
                        {
                            sibling.IsRed = node.Parent.IsRed;
                            node.Parent.IsRed = false;
                            if (sibling.Left != null)
                                sibling.Left.IsRed = false;
                            RotateRight(node.Parent);
                        }
                        node = _root;
                    }
                }
            }
            // Here node is either the root or a red node, which absorbs the extra black by turning
            // black.
            node.IsRed = false;
        }

        /// <summary>
        /// The right child takes node's place, node becomes its left child, and the right child's
        /// former left subtree moves under node. The in-order sequence is unchanged, so Prev and
        /// Next need no update. A non-null right child is required.
        /// </summary>
        private void RotateLeft(EdgeNode node)
        {
            var right = node.Right!;
            node.Right = right.Left;
            if (right.Left != null)
                right.Left.Parent = node;
            right.Parent = node.Parent;

            if (node.Parent == null)
                _root = right;
            else if (node == node.Parent.Left)
                node.Parent.Left = right;
            else
                node.Parent.Right = right;

            right.Left = node;
            node.Parent = right;
        }

        /// <summary>
        /// Mirror of RotateLeft; a non-null left child is required.
        /// </summary>
        private void RotateRight(EdgeNode node)
        {
            var left = node.Left!;
            node.Left = left.Right;
            if (left.Right != null)
                left.Right.Parent = node;
            left.Parent = node.Parent;

            if (node.Parent == null)
                _root = left;
            else if (node == node.Parent.Right)
                node.Parent.Right = left;
            else
                node.Parent.Left = left;

            left.Right = node;
            node.Parent = left;
        }

        private EdgeNode FindMinimum(EdgeNode node)
        {
            while (node.Left != null)
                node = node.Left;
            return node;
        }

        /// <summary>
        /// Rotations during rebalancing can give the new node children, so the predecessor is the
        /// maximum of its left subtree if there is one, or else the nearest ancestor reached from a
        /// right child. The successor is found the same way in mirror, and then the node is spliced
        /// between the two.
        /// </summary>
        private void UpdateInOrderLinks(EdgeNode newNode)
        {
            EdgeNode? prev = null;
            EdgeNode? next = null;

            if (newNode.Left != null)
            {
                prev = FindMaximum(newNode.Left);
            }
            else
            {
                var node = newNode;
                var parent = node.Parent;
                // Climbs while coming up from a left child; the first ancestor entered from its
                // right side is the predecessor.
                while (parent != null && node == parent.Left)
                {
                    node = parent;
                    parent = parent.Parent;
                }
                prev = parent;
            }

            if (newNode.Right != null)
            {
                next = FindMinimum(newNode.Right);
            }
            else
            {
                var node = newNode;
                var parent = node.Parent;
                while (parent != null && node == parent.Right)
                {
                    node = parent;
                    parent = parent.Parent;
                }
                next = parent;
            }

            newNode.Prev = prev;
            newNode.Next = next;

            // The neighbors point back to the new node so the list stays doubly linked.
            if (prev != null)
                prev.Next = newNode;
            if (next != null)
                next.Prev = newNode;
        }

        private EdgeNode FindMaximum(EdgeNode node)
        {
            while (node.Right != null)
                node = node.Right;
            return node;
        }

        private void RebuildTreeIfNeeded()
        {
        }

        /// <summary>
        /// Orders by cached X within Epsilon, then by cached slope. For example, X values of 2 and
        /// 3 give -1. X values of 2 and 2 with slopes 0.5 and 1.5 fall to the slope comparison,
        /// which gives -1, so a sorts first. Equal X and equal slope give 0, which InsertNode sends
        /// right.
        /// </summary>
        private static int CompareNodes(EdgeNode a, EdgeNode b)
        {
            var dx = a.CachedX - b.CachedX;
            if (dx < -Epsilon) return -1;
            if (dx > Epsilon) return 1;
            return a.CachedSlope.CompareTo(b.CachedSlope);
        }
    }
}
