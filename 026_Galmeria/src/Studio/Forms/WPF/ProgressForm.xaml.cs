/*
 * Runs a caller-supplied job on a BackgroundWorker once the window has loaded, and shows the
 * progress it reports on a bar and two text blocks. The Loaded handler starts the worker with the
 * job as its argument. The job gets a ProgressState built from the worker and the maximum. The
 * window closes when the job ends.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Galmeria.Studio.Forms.WPF {
   public partial class ProgressForm {
      private DoWorkWithProgress _work;
      private readonly BackgroundWorker _backgroundWorker;
      public ProgressForm(DoWorkWithProgress work)
         : this(work, 100) {
      }

      private int _maximum = 100;

      public ProgressForm(DoWorkWithProgress work, int maximum) {
         InitializeComponent();
         _backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true };
         _backgroundWorker.DoWork += BackgroundWorkerDoWork;
         _backgroundWorker.ProgressChanged += BackgroundWorkerProgressChanged;
         _backgroundWorker.RunWorkerCompleted += BackgroundWorkerRunWorkerCompleted;
         Loaded += ProgressFormShown;

         _work = work;
         _maximum = maximum;
         _progressBar.Maximum = _maximum;
         ProgressText = string.Empty;
      }

      /// <summary>
      /// With no job, ProgressFormShown starts nothing, so this class never closes the window
      /// itself.
      /// </summary>
      public ProgressForm(int maximum)
         : this(null, maximum) {
      }

      private void BackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e) {
         // Clamps the report into the bar's range: with a range of 0 to 100, a report of 130 sets
         // 100 and -5 sets 0.
         if (e.ProgressPercentage < _progressBar.Minimum) {
            _progressBar.Value = _progressBar.Minimum ;
         } else if (e.ProgressPercentage > _progressBar.Maximum) {
            _progressBar.Value = _progressBar.Maximum;
         } else {
            _progressBar.Value = e.ProgressPercentage;
         }

         // The texts change only when the report carries an IProgressState; any other user state
         // leaves both labels as they were.
         if (e.UserState is IProgressState progressState) {
            ProgressText = progressState.ProgressText;
            ProgressHeaderText = progressState.ProgressHeaderText;
         }
      }

      /// <summary>
      /// Runs on the UI thread, so ProgressChanged and RunWorkerCompleted are raised back on it and
      /// can update the controls.
      /// </summary>
      private void ProgressFormShown(object sender, EventArgs e) {
         if (_work != null)
            _backgroundWorker.RunWorkerAsync(_work);
      }

      private void BackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
         // Closes whether the job finished or threw; an error in the result is shown first.
         if (e.Error != null) {
            MessageBox.Show(e.Error.Message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
         }
         Close();
      }

      /// <summary>
      /// Runs on a worker thread. It reads the job back from the RunWorkerAsync argument, and an
      /// exception thrown by the job reaches the completion handler as e.Error.
      /// </summary>
      private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e) {
         var backgroundWorker = sender as BackgroundWorker;
         var progressState = new ProgressState(backgroundWorker, _maximum);

         _work = e.Argument as DoWorkWithProgress;
         if (_work == null) {
            return;
         }
         _work(progressState);
      }

      public string ProgressText {
         get => _progressText.Text;
         set => _progressText.Text = value;
      }

      public string ProgressHeaderText {
         get => _progressHeaderText.Text;
         set => _progressHeaderText.Text = value;
      }

      public int ProgressMaximum {
         get => _maximum;
         set => _maximum = value;
      }

      public double ProgressValue {
         get => _progressBar.Value;
         set => _progressBar.Value = value;
      }
   }
}
