/*
 * Graph node with an id taken from a static counter, a two-way neighbour list and per-traversal
 * state. Its NodeList keeps links symmetric: adding or removing a neighbour also updates the
 * neighbour's own list, while AddToList and RemoveFromList touch one side only. The visited marker
 * compares a per-node number with a static counter, so resetIterMarkers clears the mark on every
 * node with one increment instead of visiting each node. Edges, IsLoop and prevStep hold the
 * results a traversal writes into the node.
 */
using System;
using System.Collections.Generic;
using Galmeria.Utils;
using System.Collections;

namespace Galmeria.Common.Nets
{
    [Serializable]
    public class Node : INode
    {
        [Serializable]
        class NodeList : INodes
        {
            Node _Owner;
            List<INode> _List = new List<INode>();

            public NodeList(Node node)
            {
                _Owner = node;
            }

            #region INodes Members

            public INode this[int index]
            {
                get
                {
                    return _List[index];
                }
            }

            public int Count
            {
                get
                {
                    return _List.Count;
                }
            }

            /// <summary>
            /// Links both directions: the owner is appended to the other node's list and the other
            /// node to the owner's. Adding the same pair twice stores duplicates on both sides, and
            /// the other node must be a Node.
            /// </summary>
            public void Add(INode node)
            {
                (node as Node)._Nodes.AddToList(_Owner);
                AddToList(node);
            }

            public void Remove(INode node)
            {
                (node as Node)._Nodes.RemoveFromList(_Owner);
                RemoveFromList(node);
            }

            /// <summary>
            /// Unlinks the owner from every neighbour, then empties its own list.
            /// </summary>
            public void RemoveAll()
            {
                foreach (Node n in _List)
                    n._Nodes.RemoveFromList(_Owner);
                _List.Clear();
            }

            public void RemoveAll(System.Predicate<INode> match)
            {
                // FindAll returns a separate list, so Remove can change _List while this loop
                // runs.
                foreach (INode n in _List.FindAll(match))
                    Remove(n);
            }

            /// <summary>
            /// One-sided update; Add and Remove call it on the other node's list to keep the links
            /// symmetric.
            /// </summary>
            public void AddToList(INode node)
            {
                _List.Add(node);
            }

            public void RemoveFromList(INode node)
            {
                _List.Remove(node);
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _List.GetEnumerator();
            }

            IEnumerator<INode> IEnumerable<INode>.GetEnumerator()
            {
                return _List.GetEnumerator();
            }

            #endregion
        }

        // ---------------------------------------------------------------

        static long _nodeCounter;
        /// <summary>
        /// Taken from the static counter, so ids follow creation order: the first node gets 0, the
        /// next 1.
        /// </summary>
        long _nodeId;
        int iterMarkerId;

        public Node()
        {
            DiagnosticsService.AddRef(this);
            _nodeId = _nodeCounter;
            _nodeCounter++;
            _Nodes = new NodeList(this);
        }

        public long NodeId
        {
            get { return _nodeId; }
        }

        public INet Net
        {
            get { return _Net; }
        }

        public INodes Nodes
        {
            get { return _Nodes; }
        }

        /// <summary>
        /// A node counts as visited when its marker equals the global id. Both start at zero, so
        /// every node reads as visited until resetIterMarkers has run once. After a reset raises
        /// the global id from 3 to 4, each node stamped with 3 reads as unvisited.
        /// </summary>
        public bool IterMarker
        {
            get { return GlobalIterMarkerId == iterMarkerId; }
        }

        public void setIterMarker()
        {
            iterMarkerId = GlobalIterMarkerId;
        }

        public static void resetIterMarkers()
        {
            GlobalIterMarkerId++;
        }

        static int GlobalIterMarkerId;

        public Edges Edges
        {
            get { return _Edges; }
        }
        /// <summary>
        /// Filled by DfsIterator, which clears it before each expansion of this node.
        /// </summary>
        private Edges _Edges = new Edges();

        internal void setNet(Net net)
        {
            _Net = net;
        }

        bool _IsLoop;
        public bool IsLoop
        {
            get { return _IsLoop; }
            set { _IsLoop = value; }
        }

        private Net _Net;

        private NodeList _Nodes;

        /// <summary>
        /// Edge through which the traversal first reached this node, so a walk can follow these
        /// links back toward the start.
        /// </summary>
        public Edge prevStep;
    }
}
