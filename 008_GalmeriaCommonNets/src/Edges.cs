/*
 * List of edges with a linear check for whether any edge already targets a given node, so that an
 * edge is not added twice.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Common.Nets {
	[Serializable]
	public class Edges: List<Edge>  {
		public bool isEdge(Node lookNode) {
			foreach (Edge edge in this)
				if (edge.Target == lookNode)
					return true;
			return false;
		}
	}
}
