/*
 * Declares highlighting of GlobalId arrays in a CwColor, a way to clear it, and console prompts
 * that print a message or read a double.
 */
using Galmeria.Acad;
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IHighlightService
    {
        void hightlightObjects(GlobalId[] objArr, CwColor color);
		void hightlightObjectsWithOlds(GlobalId[] objArr, CwColor color);
    	void unhightlightAll();
		void waitUserResponce(string userPrompt);
		void acadConsolePrint(string message);
		double acadGetReal(string userPrompt);
		bool isLcm();
    }

}
