/*
 * Serializable edge record holding two end nodes, an optional connector node and trace segment, a
 * length, and the IsCyclic and IsLoop flags that the depth-first traversal sets.
 */
using System;

namespace Galmeria.Common.Nets {

	[Serializable]
	public class Edge: IEdge {
		private Node _Source;
		private Node _Target;
		private Node _Connector;
		private Node _traceSegment;
		private double _Length;
		private bool _IsCyclic;
		private bool _IsLoop;

		public Node Source {
			get { return	 _Source;	 }
			set {  _Source = value;	 }
		}

		public Node Target {
			get { return	 _Target;	 }
			set {  _Target = value;	 }
		}

        public Node Connector {
			get { return	 _Connector;	 }
			set {  _Connector = value;	 }
		}

		public Node TraceSegment {
			get { return	 _traceSegment;	 }
			set {  _traceSegment = value;	 }
		}

		/// <summary>
		/// Virtual, so a subclass may override how the length is stored or computed.
		/// </summary>
		public virtual double Length {
			get { return	 _Length;	 }
			set {  _Length = value;	 }
		}
        
        /// <summary>
        /// Set by the traversal when this edge leads to a node that was already visited; IsLoop is
        /// set as well when that node already had edges.
        /// </summary>
        public bool IsCyclic {
			get { return	 _IsCyclic;	 }
			set {  _IsCyclic = value;	 }
		}

        public bool IsLoop {
			get { return	 _IsLoop;	 }
			set {  _IsLoop = value;	 }
		}
    }
}
