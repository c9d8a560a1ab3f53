/*
 * Turns absolute progress into percentages for a BackgroundWorker. Every setter stores its value
 * and reports at once, passing the state object itself as user state so the UI can read the text
 * and the header.
 */
using System.ComponentModel;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Состояние прогресс бара.
    /// </summary>
    public class  ProgressState:IProgressState
    {
        private readonly BackgroundWorker _worker;
        private int _highestPercentageReached;
        private readonly int _maxVal;
        
        private int _progressValue;
        public int ProgressValue 
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                ReportProgress();
            }
        }

        private string _progressText;
        public string ProgressText
        {
            get { return _progressText; }
            set
            {
                _progressText = value;
                ReportProgress();
            }
        }

        private string _progressHeaderText;
        public string ProgressHeaderText
        {
            get { return _progressHeaderText; }
            set
            {
                _progressHeaderText = value;
                ReportProgress();
            }
        }

        public ProgressState(BackgroundWorker worker, int maxVal)
        {
            _worker = worker;
            _maxVal = maxVal;
            // Going through the property reports 0 percent once at construction, so the worker
            // must already allow progress reports or ReportProgress throws.
            ProgressValue = 0;
            _progressValue = 0;
        }

        public void ReportProgress()
        {
            // The percentage is value over maximum times 100, truncated. A value of 37 with a
            // maximum of 200 gives 18.5, which is reported as 18. Values beyond the maximum are
            // not capped here.
            var progressPercentage = (int)((_progressValue / (float)_maxVal) * 100);

            if (progressPercentage > _highestPercentageReached)
            {
                _highestPercentageReached = progressPercentage;
            }
            _worker.ReportProgress(progressPercentage, this);
        }
    }
}
