/*
 * Ordered list of Node objects that the traversal uses as a stack for the current path: Add
 * pushes, RemLast pops, and isNode tests membership by reference with a linear scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Common.Nets
{
    [Serializable]
    public class Nodes : IEnumerable
    {
        private ArrayList _List = new ArrayList();

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return _List.GetEnumerator();
        }

        #endregion

        public Node this[int index]
        {
            get { return _List[index] as Node; }
        }

        public int Count
        {
            get { return _List.Count; }
        }

        public void Clear()
        {
            _List.Clear();
        }

        public void Add(Node node)
        {
            _List.Add(node);
        }

        /// <summary>
        /// Appends the other list's references; the nodes themselves are shared, not copied.
        /// </summary>
        public void Append(Nodes nodes)
        {
            _List.AddRange(nodes._List);
        }

        /// <summary>
        /// On an empty list this throws ArgumentOutOfRangeException, so each call must match an
        /// earlier Add.
        /// </summary>
        public void RemLast()
        {
            _List.RemoveAt(_List.Count - 1);
        }
        
        public bool isNode(Node lookNode)
        {
            foreach (Node node in this)
                if (node == lookNode)
                    return true;

            return false;
        }
    }
}
