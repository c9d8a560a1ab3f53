using System;
using System.Windows.Forms;

namespace Galmeria.Studio.UI 
{
    /// <summary>
    /// Wraps a ProgressBar so its value, range and visibility can be set from any thread; setters
    /// run on the UI thread.
    /// </summary>
    internal class ProgressBarWrapper : IProgress
    {
        private ProgressBar _ProgressBar;

        public ProgressBarWrapper(ProgressBar progressBar)
        {
            _ProgressBar = progressBar;

            // Hidden at start; Value -1 is clamped to Min, so the bar starts empty.
            progressBar.Visible = false;
            // Min is set before Max and Value so the clamp in Value sees the intended range.
            this.Min = 0;
            this.Max = 100;
            this.Value = -1;
        }

        public int Value
        {
            get { return _ProgressBar.Value; }
            set
            {
                // Clamping runs inside the delegate, so it uses Min and Max as they stand on the
                // UI thread when it executes, not when the setter was called.
                MethodInvoker methodInvokerDelegate = new MethodInvoker(() => {
                        int val = value;
                        // Out-of-range values are clamped rather than passed on, e.g. with range
                        // 0..100, 150 becomes 100 and -1 becomes 0.
                        if (val < Min) val = Min;
                        if (val > Max) val = Max;

                        _ProgressBar.Value = val;
                        // ProgressChanged is raised on the UI thread, after the new value is
                        // stored and before the repaint.
                        OnProgressChanged();
                        // Refresh repaints at once so progress shows even while the UI thread is
                        // busy.
                        _ProgressBar.Refresh();
                    });

                //make a call to the delegate, which will invoke the code listed in the // delegate at the beginning of this method
                if (_ProgressBar.InvokeRequired)
                {
                    // BeginInvoke returns without waiting, so a getter called straight after may
                    // still return the old value.
                    _ProgressBar.BeginInvoke(methodInvokerDelegate);
                }
                else
                {
                    methodInvokerDelegate();
                }
            }
        }

        public int Min
        {
            get { return _ProgressBar.Minimum; }
            set
            {
                // Minimum is assigned as given with no clamping of the current value.
                MethodInvoker methodInvokerDelegate = new MethodInvoker(delegate { _ProgressBar.Minimum = value; });

                //make a call to the delegate, which will invoke the code listed in the // delegate at the beginning of this method
                if (_ProgressBar.InvokeRequired)
                {
                    _ProgressBar.BeginInvoke(methodInvokerDelegate);
                }
                else
                {
                    methodInvokerDelegate();
                }
            }
        }

        public int Max
        {
            get { return _ProgressBar.Maximum; }
            set
            {
                MethodInvoker methodInvokerDelegate = new MethodInvoker(delegate { _ProgressBar.Maximum = value; });

                //make a call to the delegate, which will invoke the code listed in the // delegate at the beginning of this method
                if (_ProgressBar.InvokeRequired)
                {
                    _ProgressBar.BeginInvoke(methodInvokerDelegate);
                }
                else
                {
                    methodInvokerDelegate();
                }
            }
        }

        public bool Visible
        {
            get { return _ProgressBar.Visible; }
            set
            {
                MethodInvoker methodInvokerDelegate = new MethodInvoker(delegate { _ProgressBar.Visible = value; });

                //make a call to the delegate, which will invoke the code listed in the // delegate at the beginning of this method
                if (_ProgressBar.InvokeRequired)
                {
                    // Unlike the other setters this waits, so visibility has changed on return.
                    _ProgressBar.Invoke(methodInvokerDelegate);
                }
                else
                {
                    methodInvokerDelegate();
                }
            }
        }

        public event EventHandler ProgressChanged;

        /// <summary>
        /// The sender is the wrapped ProgressBar, not this wrapper.
        /// </summary>
        protected void OnProgressChanged()
        {
            if (ProgressChanged != null)
                ProgressChanged(_ProgressBar, EventArgs.Empty);
        }
    }
}
