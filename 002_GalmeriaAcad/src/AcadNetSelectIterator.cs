/*
 * Walks a net with the base edge iterator and collects each IJointObject node it reaches.
 */
using System.Collections.Generic;
using Galmeria.Common.Nets;

namespace Galmeria.Acad {
	public class AcadNetSelectIterator : AcadEdgeNetIterator {
    List<IJointObject> _joints = new List<IJointObject>();

		public AcadNetSelectIterator(AcadNet acadNet, IEdgeCreator edgeCreator)
			: base(acadNet, edgeCreator) { }

    public void ClearNetJoints() {
      _joints.Clear();
    }
    
    public List<IJointObject> NetJoints {
      get { return _joints; }
    }

    /// <summary>
    /// Adds the joint before delegating. Duplicates are not filtered, and the list persists across
    /// walks until ClearNetJoints is called.
    /// </summary>
    protected override Edges getNextNodes(Node node, Edge prevEdge) {
      if(node is IJointObject)
        _joints.Add(node as IJointObject);
      return base.getNextNodes(node, prevEdge);
    }
  }
}
