/*
 * Contract for marking a CAD command started or ended and querying that state.
 */
namespace Galmeria.Acad
{
	public interface ICadCommandChecker
	{
		void StartCommand();
		void EndCommand();
		bool CheckIsCommandStarted(bool showWarning);
	}
}
