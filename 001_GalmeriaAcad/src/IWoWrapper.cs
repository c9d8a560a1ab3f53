/*
 * Declares a wrapper identified by both GlbId and ObjId. It exposes separate facets for links,
 * connector, element and node, with create, open, draw, close and delete.
 */
using Galmeria.Acad;
using Galmeria.Utils;
 using Galmeria.Kit;

namespace Galmeria.Acad
{
	public interface IWoWrapper
	{
		GlobalId GlbId { get; }
		ObjectId ObjId {get;}
		IWoWorker WoDrive { get; }
		IDoWorker DoDrive { get; }
		IConnection WoLinks { get; }
		IConnector Connector { get; }
		IElement Element { get; }
		INode Node { get; }
		ErrCode Create(WiseObjectType type, ClassType classType, int depId, ObjectId viewId, ObjectId ownerId);
		ErrCode Delete();
        ErrCode Delete(ObjectId id);
		ErrCode Draw(ObjectId id);
		ErrCode Open(ObjectId id);
		ErrCode Close();
    };
}
