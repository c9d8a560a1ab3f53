/*
 * Declares callbacks for moves, copies, erasures, line splits and unions, commands and undo. Each
 * answers with an ErrCode, or with a bool for the can- and should- queries. IEventReactorMgr is
 * itself an IEventReactor, so a manager fits wherever one reactor is expected, while AddReactor
 * collects others.
 */
using Galmeria.Acad;
using Galmeria.Kit;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface IEventReactor
	{
		ErrCode objectMoved(GlobalId[] objIds);
		ErrCode woCopied(GlobalId[] objIds);
	    ErrCode woErased(GlobalId[] objIds, bool[] eraseFlags);

		bool canLineSplit(GlobalId lnId);
		ErrCode lineSplited(GlobalId fPart, GlobalId sPart, GlobalId oldId);

		bool canUnite(GlobalId fLnId, GlobalId sLnId, 
						  int fCpInd, int sCpInd);
		ErrCode lineUnited(GlobalId newId, GlobalId fLnId, GlobalId sLnId);

		bool shouldRotateUgo(GlobalId ObjId);

		ErrCode executeCommand(WiseObjectType woType, string cmdName, GlobalId[] objIds);

        ErrCode undoEnded();
    }

    public interface IEventReactorMgr : IEventReactor
	{
		ErrCode AddReactor(IEventReactor evReactor);
	}
}
