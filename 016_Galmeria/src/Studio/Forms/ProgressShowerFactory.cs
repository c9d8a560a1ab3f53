/*
 * Hands out progress reporters that run a unit of work either under a modal WPF progress dialog
 * or, when the platform is silent, directly on the calling thread. The factory is registered as a
 * singleton for its interface and only builds a ProgressShower from a header and a maximum. Start
 * wraps the work in a ProgressWork and gives it to the dialog. The dialog starts the work once it
 * is loaded and closes itself when the worker completes, and ShowDialog blocks until then.
 */
using System.Windows;
using System.ComponentModel;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms.WPF;
using Galmeria.Utils;

namespace Galmeria.Studio.Forms
{
    [CwSingletone(Iface = typeof(IProgressShowerFactory))]
    public class ProgressShowerFactory : IProgressShowerFactory
    {
        public IProgressShower CreateInstance(string headerText, int progressMax)
        {
            return new ProgressShower(headerText, progressMax);
        }

        public IProgressShower CreateInstance(int progressMax)
        {
            return new ProgressShower(progressMax);
        }
    }

    public class ProgressShower : IProgressShower
    {
        #region Properties

        public int? ProgressMaximum { get; set; }

        public string ProgressHeaderText { get; set; }

        #endregion

        public ProgressShower(string headerText, int progressMax)
        {
            ProgressHeaderText = headerText;
            ProgressMaximum = progressMax;
        }

        public ProgressShower(int progressMax) : this (string.Empty, progressMax)
        {
        }

        public void Start(DoWorkWithProgress work)
        {
            var bgWorker = ProgressMaximum.HasValue
                               ? new ProgressWork(work, ProgressMaximum.Value)
                               : new ProgressWork(work);

            if (!CwPlatform.Silent)
            {
                ShowProgressForm(bgWorker);
            }
            else
            {
                // Silent runs call the work synchronously with a state object that only stores
                // values, so nothing is reported or displayed.
                work(new FakeProgressState());
            }
        }

        // The WPF form sits in a method of its own, so silent runs never load WPF (a host without it, Mono).
        private void ShowProgressForm(ProgressWork bgWorker)
        {
            var progressForm = new ProgressForm
            {
                ProgressHeaderText = ProgressHeaderText,
                ProgressValue = 0,
                ProgressText = string.Empty
            };
            progressForm.SetProrgessWork(bgWorker);
            progressForm.ShowDialog();
        }

        class FakeProgressState : IProgressState
        {
            #region IProgressState Members

            public int ProgressValue { get; set; }

            public string ProgressText { get; set; }

            public string ProgressHeaderText { get; set; }

            #endregion
        }

        public static void BackgroundWorkerDoWork(DoWorkWithProgress work, BackgroundWorker worker, int maximum)
        {
            // The state is built before the null check, and its constructor already reports 0
            // percent to the worker.
            var state = new ProgressState(worker, maximum);
            if (work == null)
                return;

            work(state);
        }
    }
}
