/*
 * Serializable net that keeps its member nodes in a private list. Adding a node through Nodes or
 * AddNetNode records this net as the node's owner. Removing a node only drops it from the list and
 * leaves the node's Net reference as it was. Select returns the members of a given type.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Galmeria.Common.Nets
{
	[Serializable]
    public class Net : INet {
		private class NodeList: INodes {
			private Net _Net;
			private List<INode> _List = new List<INode>();

			public NodeList(Net net) {
				_Net = net;
			}

			#region INodes Members

			public INode this[int index] { 
				get { return _List[index]; }
			}

			public int Count {
				get {  return _List.Count;  }
			}

			/// <summary>
			/// Every added node must be a Node, since the result of the as cast is used directly
			/// and any other INode gives a NullReferenceException.
			/// </summary>
			public void Add(INode node) {
				(node as Node).setNet(_Net);
				_List.Add(node);
			}

			public void Remove(INode node) {
				_List.Remove(node);
			}

			public void RemoveAll() {
				_List.Clear();
			}

			public void RemoveAll(Predicate<INode> match) {
				_List.RemoveAll(match);
			}

			public System.Collections.IEnumerator GetEnumerator() {
				return _List.GetEnumerator();
			}

			IEnumerator<INode> IEnumerable<INode>.GetEnumerator() {
				return _List.GetEnumerator();
			}

			public void Clear() {
				_List.Clear();
			}

			#endregion

		}

		NodeList _Nodes;

		public Net() {
			_Nodes = new NodeList(this);
		}

		#region INet Members

		public INodes Nodes {
			get {  return _Nodes;  }
		}

		public virtual void Clear() {
			_Nodes.Clear();
		}

		public virtual void AddNetNode(INode node) {
			_Nodes.Add(node);
		}

		public virtual void RemoveNetNode(INode node) {
			_Nodes.Remove(node);
		}

		#endregion

		public Node[] Select(Type type) {
			System.Collections.ArrayList list = new ArrayList();
			foreach (Node node in Nodes) {
				// IsAssignableFrom accepts the type itself and any type derived from it.
				if (type.IsAssignableFrom(node.GetType()))
					list.Add(node);
			}
			// ToArray(type) builds an array of the requested element type, so the cast to Node[]
			// succeeds only when type is Node or derives from it.
			return (Node[])list.ToArray(type);
		}
    }
}
