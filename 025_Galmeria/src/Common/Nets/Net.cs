/*
 * Walks a node graph depth-first, rebuilding each visited node's Edges from the tree edges plus
 * the edges that run back into visited nodes. DfsIterator stores in PrevStep the edge that first
 * reached each node, and it flags edges into already visited nodes as cyclic. NodeListWithOwner is
 * the adjacency list type, and it keeps links symmetric: adding or removing a node also adds or
 * removes the owner in that node's own list.
 */
using System;
using System.Collections;
using Galmeria.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Common.Nets
{
/**
     * A graph traversal based on the depth-first approach.
     */
    public class DfsIterator
    {
        private readonly HashSet<INode> _visitedNodes = new HashSet<INode>();

        protected void Start(INode device)
        {
            _visitedNodes.Clear();
            // A blank Edge has no Source, so GetNextNodes keeps every neighbour of the root.
            DoNetNode(device, new Edge());
        }

        protected void Continue(INode device)
        {
            // The visited set is kept, so each further call walks only the parts that Start and
            // earlier calls did not reach.
            DoNetNode(device, new Edge());
        }

        private void DoNetNode(INode node, IEdge prevEdge)
        {
            if (_visitedNodes.Contains(node))
            {
                return;
            }
            _visitedNodes.Add(node);
            // Edges is rebuilt from scratch on every visit.
            node.Edges.Clear();

            foreach (var nextEdge in GetNextNodes(node, prevEdge))
            {
                // An edge into a visited node is kept only if that node holds no edge back to this
                // one, so each cycle link is recorded in one direction.
                if (!_visitedNodes.Contains(nextEdge.Target) || nextEdge.Target.Edges.All(edge1 => edge1.Target != node))
                {
                    node.Edges.Add(nextEdge);
                }
                if (_visitedNodes.Contains(nextEdge.Target))
                {
                    nextEdge.IsCyclic = true;
                }
                else
                {
                    // PrevStep records the tree edge that first reached the target.
                    nextEdge.Target.PrevStep = nextEdge;
                    DoNetNode(nextEdge.Target, nextEdge);
                }
            }
        }

        protected virtual List<IEdge> GetNextNodes(INode node, IEdge prevEdge)
        {
            // The node just come from is excluded, so the walk does not go back along the tree
            // edge it arrived by.
            return node.Nodes.Where(n => n != prevEdge.Source)
                .Select(nextNode => new Edge {Source = node, Target = nextNode}).Cast<IEdge>().ToList();
        }
    }
/**
     * A node list with owner. Parent node.
    */
    [Serializable]
    public sealed  class NodeListWithOwner : IEnumerable<INode>
    {
        private readonly INode _owner;

        public NodeListWithOwner(INode owner)
        {
            _owner = owner;
        }

        private readonly List<INode> _list = new List<INode>();

        public INode this[int index] => _list[index];

        public int Count => _list.Count;

        public void Add(INode node)
        {
            // Writes the owner straight into the other node's private list instead of calling its
            // Add, which would add back here again without end.
            node.Nodes._list.Add(_owner);
            _list.Add(node);
        }

        public void Remove(INode node)
        {
            node.Nodes._list.Remove(_owner);
            _list.Remove(node);
        }

        /// <summary>
        /// Removes the back-links first, so no neighbour keeps pointing at the owner.
        /// </summary>
        public void RemoveAll()
        {
            foreach (var node in _list)
            {
                node.Nodes._list.Remove(_owner);
            }
            _list.Clear();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator<INode> IEnumerable<INode>.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// The public struct enumerator lets foreach run without boxing.
        /// </summary>
        public List<INode>.Enumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
