/*
 * Wraps a BackgroundWorker so that work can set a value, a text and a header text. Every
 * assignment calls ReportProgress at once, including the constructor's initial zero. The object
 * passes itself as the user state, so the progress handler reads the current texts from it.
 */
using System;
using System.ComponentModel;

namespace Galmeria.Studio.Forms
{
    public class ProgressState : IProgressState
    {
        private readonly BackgroundWorker _worker;
        private int _highestPercentageReached;
        private readonly int _maxVal;
        private int _progressValue;
        private String _progressText;
        private String _progressHeaderText;

        public ProgressState(BackgroundWorker worker, int maxVal)
        {
            _worker = worker;
            _maxVal = maxVal;
            
            ProgressValue = 0;
            _progressValue = 0;
        }

        public int ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                ReportProgress();
            }
        }

        public String ProgressText
        {
            get { return _progressText; }
            set
            {
                _progressText = value;
                ReportProgress();
            }
        }

        public String ProgressHeaderText
        {
            get { return _progressHeaderText; }
            set
            {
                _progressHeaderText = value;
                ReportProgress();
            }
        }

        public void ReportProgress()
        {
            // The percentage is truncated toward zero. For example, value 37 with a maximum of 120
            // gives 30.83, reported as 30.
            int percentComplete = (int) ((float) _progressValue/_maxVal*100);
            if (percentComplete > _highestPercentageReached)
            {
                _highestPercentageReached = percentComplete;
            }

            _worker.ReportProgress(percentComplete, this);
        }
    }
}
