/*
 * Dialog for submitting an error report. It prefills the e-mail from the logger and can show the
 * full ErrorInfo in a separate window. On send it writes the user's e-mail and comment into the
 * report, logs it and closes.
 */
using System.Windows;
using Galmeria.Studio.Utils;
using System.Text;

namespace Galmeria.Utils.BugsAndFeedback
{
    /// <summary>
    /// Interaction logic for CommitBugWindow.xaml
    /// </summary>
    public partial class CommitBugWindow
    {
        public CommitBugWindow()
        {
            InitializeComponent();
            EMail = ExceptionLogger.LoadUserEmail();
        }

        internal ErrorInfo ErrorInfo { get; set; }

        private void _showErrorInfo_Click(object sender, RoutedEventArgs e)
        {
            new ErrorReportWindow { ErrorInfo = ErrorInfo }.ShowDialog();
        }

        public string Comment { get; set; }
        public string EMail { get; set; }

        private void _sendBtn_Click(object sender, RoutedEventArgs e)
        {
            var sb = new StringBuilder();
            // Only non-empty fields become lines. A comment of "crash on save" with no e-mail
            // yields just "Comment: crash on save", and with both fields empty the report's
            // Comment becomes an empty string.
            if (!string.IsNullOrEmpty(EMail))
            {
                sb.AppendLine(string.Format("e-mail: {0}", EMail));
            }
            if (!string.IsNullOrEmpty(Comment))
            {
                sb.AppendLine(string.Format("Comment: {0}", Comment));
            }
            ErrorInfo.Comment = sb.ToString();
            ExceptionLogger.EMail = EMail;
            ExceptionLogger.Log(ErrorInfo);
            Close();
        }
    }
}
