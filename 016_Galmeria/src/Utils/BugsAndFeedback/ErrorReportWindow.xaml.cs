/*
 * Read-only window that displays an ErrorInfo, plus the converter that renders it as text.
 * ErrorInfo is stored in a dependency property so bindings can observe it. ErrorInfoConverter
 * turns it into the environment, a separator line and the description.
 */
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Galmeria.Studio.Utils;

namespace Galmeria.Utils.BugsAndFeedback
{
    /// <summary>
    /// Interaction logic for ErrorReportWindow.xaml
    /// </summary>
    public partial class ErrorReportWindow
    {
        internal static readonly DependencyProperty ErrorInfoProperty = DependencyProperty.Register("ErrorInfo", typeof(ErrorInfo), typeof(ErrorReportWindow));

        public ErrorReportWindow()
        {
            InitializeComponent();
        }

        internal ErrorInfo ErrorInfo
        {
            get { return (ErrorInfo)GetValue(ErrorInfoProperty); }
            set { SetValue(ErrorInfoProperty, value); }
        }
    }

    class ErrorInfoConverter : IValueConverter
    {
        /// <summary>
        /// A single shared instance is enough because the converter keeps no state.
        /// </summary>
        public static ErrorInfoConverter Instance = new ErrorInfoConverter();

        #region IValueConverter Members

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            var info = value as ErrorInfo;
            // Anything that is not an ErrorInfo, null included, converts to null.
            if (info == null)
                return null;

            var sb = new StringBuilder();
            sb.AppendLine(info.Environment);
            sb.AppendLine("=========================================");
            sb.AppendLine(info.Description);
            return sb.ToString();
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way; a two-way binding would throw here.
            throw new System.NotSupportedException();
        }

        #endregion
    }
}
