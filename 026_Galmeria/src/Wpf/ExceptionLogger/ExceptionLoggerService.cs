/*
 * Registered through the attribute as the single IExceptionLoggerForm implementation. Show puts
 * the error details into a CommitBugWindow and opens it.
 */
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Galmeria.Utils.BugsAndFeedback;

namespace Galmeria.Wpf.ExceptionLogger
{
    [CwSingletone(Iface = typeof(Studio.Utils.IExceptionLoggerForm))]
    internal class ExceptionLoggerService : Studio.Utils.IExceptionLoggerForm
    {
        #region IExceptionLoggerForm Members
        /// <summary>
        /// Печатает инофрмацию об исключительной ситуации
        /// </summary>
        public void Show(Studio.Utils.ErrorInfo info)
        {
            CommitBugWindow exceptionLoggerForm= new CommitBugWindow();
            exceptionLoggerForm.ErrorInfo = info;
            // ShowDialog is modal, so the reporting caller blocks until the user closes the
            // window.
            exceptionLoggerForm.ShowDialog();
        }

        #endregion
    }
}
