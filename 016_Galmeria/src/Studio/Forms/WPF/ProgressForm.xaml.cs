/*
 * Modal window that runs a ProgressWork and mirrors its reports in a bar, a text line and a
 * header. SetProrgessWork must be called before the window is shown. It attaches the progress and
 * completion handlers, and the Loaded handler starts the work only if a ProgressWork is set. On
 * completion the window shows any error and closes itself, while every other close attempt is
 * cancelled.
 */
using System.Windows;
using System.ComponentModel;

namespace Galmeria.Studio.Forms.WPF
{
    /// <summary>
    /// Логика взаимодействия для ProgressForm.xaml
    /// </summary>
    public partial class ProgressForm
    {
        public ProgressForm()
        {
            InitializeComponent();
            Loaded += ProgressFormShown;
            // The maximum is fixed at 100 because reports arrive as percentages.
            _progressBar.Maximum = 100;
            ProgressText = string.Empty;
        }

        public void SetProrgessWork(ProgressWork progressWork)
        {
            progressWork.ProgressChanged += BackgroundWorkerProgressChanged;
            progressWork.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
            ProgressWork = progressWork;
        }

        void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports are clamped into the bar's range, so a percentage of 130 shows as 100 and -5
            // shows as the minimum.
            if (e.ProgressPercentage < _progressBar.Minimum)
            {
                _progressBar.Value = _progressBar.Minimum;
            }
            else if (e.ProgressPercentage > _progressBar.Maximum)
            {
                _progressBar.Value = _progressBar.Maximum;
            }
            else
            {
                _progressBar.Value = e.ProgressPercentage;
            }

            var progressSatate = e.UserState as IProgressState;
            if (progressSatate != null)
            {
                ProgressText = progressSatate.ProgressText;
                ProgressHeaderText = progressSatate.ProgressHeaderText;
            }
        }

        void ProgressFormShown(object sender, System.EventArgs e)
        {
            if (ProgressWork != null)
                ProgressWork.RunAsync();
        }

        void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown by the work arrives here as e.Error. Only its message is shown,
            // before the forced close.
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
            IsClosing = true;
            Close();
        }

        public ProgressWork ProgressWork { get; set; }

        public string ProgressText
        {
            get { return _progressText.Text; }
            set { _progressText.Text = value; }
        }

        public string ProgressHeaderText
        {
            get { return _progressHeaderText.Text; }
            set { _progressHeaderText.Text = value; }
        }

        public double ProgressValue
        {
            get { return _progressBar.Value; }
            set { _progressBar.Value = value; }
        }

        public bool IsClosing { get; set; }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Unless IsClosing is set, closing is refused, so the user cannot dismiss the window
            // while the work runs.
            if (!IsClosing)
                e.Cancel = true;
        }
    }
}
