/*
 * Declares node traversal over connected objects. A set of marked nodes is built with resetNodes
 * and setNode and checked with isNodeSet, and further queries lead from objects to nodes and from
 * nodes to their neighbours.
 */
using Galmeria.Acad;
using Galmeria.Kit;
using Galmeria.Utils;



namespace Galmeria.Acad
{
	public interface IGraphIterator
	{
		ErrCode resetNodes();
		ErrCode setNode(GlobalId nodeId);
		bool isNodeSet(GlobalId nodeId);
		GlobalId getNode(GlobalId woId, int cpInd);
		GlobalId getMainObjectNode(GlobalId woId);

		GlobalId[] getConnectionNodes(GlobalId woId);
	    GlobalId[] getNodes(GlobalId woId);
		/// <summary>
		/// Fills two out arrays, nodeIds and woCpIds, for one object and returns an ErrCode.
		/// </summary>
		ErrCode getNodes(out GlobalId[] nodeIds, out int[] woCpIds, GlobalId woId);
		int getCpIndexByNode(GlobalId nodeId, GlobalId woId);
		NextNodeData[] getNextNodes(GlobalId thisNode);
		NextNodeData[] getConenctorStructure(GlobalId conn, bool useAttrLinks);
		ErrCode getNodeObjects(out GlobalId[] connObjs, out GlobalId[] elemObjs, 
			                   GlobalId thisNode);
		GlobalId[] getConnectionLines(GlobalId fNode, GlobalId sNode);
		void checkWoLinks();
		void changeWoScaleFactor(int paperId, double paperScale, double acadUnit);
	}

}
