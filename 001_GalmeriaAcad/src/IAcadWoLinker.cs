/*
 * Declares makeLink over two id-and-index pairs and makeIncutLink at a Point3d on a segment. It
 * also declares node link and unlink with matching arguments, and checks run on events, at command
 * end and per node.
 */
using Galmeria.Utils;
using Galmeria.Acad;
 using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IAcadWoLinker
	{
	    ErrCode makeLink(GlobalId arrWoId, int arrInd, GlobalId tarWoId, int tarInd);
        ErrCode makeIncutLink(GlobalId connId, Point3d pos, int segId, 
                              GlobalId arrWoId, int arrInd);
        ErrCode linkToNode(GlobalId nodeId, GlobalId objId, int cpInd);
        ErrCode unlinkFromNode(GlobalId nodeId, GlobalId objId, int cpInd);
        ErrCode unlinkObject(GlobalId objId);
		void checkEvents();
		void commandEnded();
		void checkNode(ObjectId nodeId);
	}
}
