/*
 * Singleton behind IExceptionLoggerForm that shows a given ErrorInfo in the bug-report dialog and
 * blocks until the user closes it.
 */
using Galmeria.Utils.BugsAndFeedback;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Galmeria.Studio.Core;

namespace Galmeria.Wpf.ExceptionLogger
{
    [CwSingletone(Iface = typeof(IExceptionLoggerForm))]
    class ExceptionLoggerService : IExceptionLoggerForm
    {
        public void Show(ErrorInfo info)
        {
            var window = new CommitBugWindow() { ErrorInfo = info };
            window.ShowDialog();
        }
    }
}
