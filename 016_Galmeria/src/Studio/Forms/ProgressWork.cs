/*
 * Wraps a BackgroundWorker that runs a DoWorkWithProgress delegate off the caller's thread, with a
 * ProgressState built for the configured maximum. The delegate is passed as the RunWorkerAsync
 * argument and read back in the DoWork handler. The two public events forward straight to the
 * worker's own events, so subscribers attach directly to it.
 */
using System.ComponentModel;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Работа с прогресс-баром.
    /// </summary>
    public class ProgressWork
    {
        private DoWorkWithProgress _work;
        private readonly BackgroundWorker _backgroundWorker;
        private int _maximum = 100;

        public ProgressWork(DoWorkWithProgress work)
            : this(work, 100)
        {
        }
        
        public ProgressWork(DoWorkWithProgress work, int maximum)
        {
            // Progress reporting is switched on here because ProgressState reports on every
            // property change.
            _backgroundWorker = new BackgroundWorker() { WorkerReportsProgress = true };
            _backgroundWorker.DoWork += BackgroundWorkerDoWork;
            _work = work;
            _maximum = maximum;
        }

        private void BackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var backgroundWorker = sender as BackgroundWorker;
            _work = e.Argument as DoWorkWithProgress;
            // The maximum is read only when the work starts, so ProgressMaximum can still be
            // changed up to that point; it defaults to 100.
            var state = new ProgressState(backgroundWorker, _maximum);
            if (_work == null) return;
            _work(state);
        }

        public int ProgressMaximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        public void RunAsync()
        {
            // A null delegate never starts the worker, so RunWorkerCompleted is not raised either.
            if (_work != null)
                _backgroundWorker.RunWorkerAsync(_work);
        }

        public event ProgressChangedEventHandler ProgressChanged
        {
            add
            {
                if (_backgroundWorker != null)
                    _backgroundWorker.ProgressChanged+=value;
            }
            remove
            {
                if (_backgroundWorker != null)
                    _backgroundWorker.ProgressChanged-=value;
            }
        }

        public event RunWorkerCompletedEventHandler RunWorkerCompleted
        {
            add
            {
                if (_backgroundWorker != null)
                    _backgroundWorker.RunWorkerCompleted += value;
            }
            remove
            {
                if (_backgroundWorker != null)
                    _backgroundWorker.RunWorkerCompleted -= value;
            }
        }
    }
}
