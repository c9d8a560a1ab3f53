/*
 * Display contract that takes an ErrorInfo; implementations decide how the error is shown.
 */
namespace Galmeria.Studio.Utils
{
	public interface IExceptionLoggerForm
	{
		void Show(ErrorInfo info);
	}
}
