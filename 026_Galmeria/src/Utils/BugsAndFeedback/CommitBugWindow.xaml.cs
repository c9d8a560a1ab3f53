/*
 * Attaches the user's optional e-mail and comment to a caller-supplied ErrorInfo, logs it through
 * ExceptionLogger and closes. ErrorInfo must be set before either button is clicked.
 */
using System.Text;
using System.Windows;
using Galmeria.Studio.Utils;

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
        }

        internal ErrorInfo ErrorInfo { get; set; }

        private void _showErrorInfo_Click(object sender, RoutedEventArgs e)
        {
            var win = new ErrorReportWindow { ErrorInfo = ErrorInfo };
            win.ShowDialog();
        }

        private void _sendBtn_Click(object sender, RoutedEventArgs e)
        {
            var feedbackInfo = new StringBuilder();
            // Each non-empty value adds its own labelled line, e-mail first.
            if (!string.IsNullOrEmpty(EMail))
                feedbackInfo.AppendLine(string.Format("e-mail: {0}", EMail));
            if (!string.IsNullOrEmpty(Comment))
                feedbackInfo.AppendLine(string.Format("Comment: {0}", Comment));
            // Replaces any earlier comment; with both fields empty it becomes an empty string.
            ErrorInfo.Comment = feedbackInfo.ToString();
            ExceptionLogger.Log(ErrorInfo);
            Close();
        }

        public string Comment { get; set; }

        public string EMail { get; set; }
    }
}
