/*
 * Link between two nodes through a connecting object; the connection-point indices start at -1 and
 * the length at 0 until they are filled in.
 */
namespace Galmeria.Acad
{
    public class NextNodeData
    {
        public GlobalId prevNodeId;
        public GlobalId nextNodeId;
        public GlobalId connObjId;
        public int prevCpInd;
        public int nextCpInd;
        public double length;

        public NextNodeData()
        {
            prevCpInd = -1;
            nextCpInd = -1;
            length = 0.0;
        }
    }
}
