/*
 * Declares drawing operations addressed by a string name, variants that act on the current
 * drawing, and a lock and unlock pair for the current document with HasLockedDoc to query it.
 */
using Galmeria.Kit;
 using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
	public interface IDocService
	{
		ErrCode openNewAcadDrawing(string name);
        ErrCode openAcadDrawing(string name);
        ErrCode closeAcadDrawing(string name);
		ErrCode saveAcadDrawing(string name);
		ErrCode activateAcadDrawing(string name);
		bool isDrawningOpened(string name);
		ErrCode closeCurrentDwg();
		ErrCode saveCurrentDwgAs(string name);
		string getCurrentDwg();
		bool isQuiescentState();
         bool isQuiescentState(string name);
        void lockCurDoc();
        void unlockCurDoc();
		bool HasLockedDoc();
	}
}
