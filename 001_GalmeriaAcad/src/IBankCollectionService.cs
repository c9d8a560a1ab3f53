/*
 * Declares collections keyed by an int depId, taken either across the bank or for one int paperId,
 * with add, remove and load per paper.
 */
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{    
	public interface IBankCollectionService
	{
		ErrCode addPaperBank(int paperId);
		ErrCode remPaperBank(int paperId);
		ErrCode resetBank();
		ErrCode loadBank();
		ErrCode loadPaperBank(int paperId);
		GlobalId[] getBankColl(int depId);
		GlobalId[] getPaperColl(int depId, int paperId);
        GlobalId[] getCurrentPaperObjects(int depId);
	}
}
