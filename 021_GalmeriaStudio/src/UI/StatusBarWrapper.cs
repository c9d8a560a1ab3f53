/*
 * Wraps a StatusBar with three panels (message, progress and info) and lays a ProgressBar over the
 * progress panel, repositioning it on every resize. Message updates the message panel and marshals
 * to the UI thread when it is called from another thread. The IControl members return fixed
 * values, and their setters ignore input.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Galmeria.Studio.Core;
using System.Threading;

namespace Galmeria.Studio.UI
{
    /// <summary>
    /// Класс представляет обертку для позиции StatusBar
    /// </summary>
    class StatusBarWrapper : IStatus
    {
        StatusBar _StatusBar;
        StatusBarPanel _MsgPanel;
        StatusBarPanel _ProcessPanel;
        StatusBarPanel _InfoPanel;
        ProgressBar _ProgressBar;

        string _Message;

        ProgressBarWrapper _Progress;

        public StatusBarWrapper(StatusBar bar)
        {
            _StatusBar = bar;
            _MsgPanel = new StatusBarPanel();
            _ProcessPanel = new StatusBarPanel();
            _InfoPanel = new StatusBarPanel();
            // Panels are added first so that AdjustProgressBar walks them in the order message,
            // progress, info.
            _StatusBar.Panels.AddRange(new StatusBarPanel[] { _MsgPanel, _ProcessPanel, _InfoPanel });

            // Spring makes the message panel take the remaining width, which pushes the progress
            // and info panels to the right edge.
            _MsgPanel.AutoSize = StatusBarPanelAutoSize.Spring;
            _MsgPanel.Text = "Ready";
            _MsgPanel.Width = 476;
            _ProcessPanel.Alignment = HorizontalAlignment.Right;
            // With OwnerDraw the panel draws no text, so the ProgressBar placed over it is what
            // shows.
            _ProcessPanel.Style = StatusBarPanelStyle.OwnerDraw;

            _InfoPanel.Alignment = HorizontalAlignment.Right;
            _InfoPanel.Width = 200;

            _StatusBar.Resize += new EventHandler(_StatusBar_Resize);

            _ProgressBar = new ProgressBar();
            _Progress = new ProgressBarWrapper(_ProgressBar);

            // Parenting the bar to the status bar makes its location relative to the status bar,
            // which is the frame AdjustProgressBar computes in.
            _ProgressBar.Parent = _StatusBar;
            AdjustProgressBar();
        }

        private void AdjustProgressBar()
        {
            // x is the sum of the widths of the panels before the progress panel, plus that
            // panel's border. For example, a message panel 476 wide and a 2-pixel border give x =
            // 478. The bar is 6 pixels narrower than the panel and sits 3 pixels in from the top
            // and bottom.
            int x = 0;
            foreach (StatusBarPanel p in _StatusBar.Panels)
            {
                if (p == _ProcessPanel)
                {
                    int w = _ProcessPanel.BorderStyle == StatusBarPanelBorderStyle.None ? 0 : SystemInformation.Border3DSize.Width;
                    x += w;
                    break;
                }
                x += p.Width;
            }
            Size size = new Size(_ProcessPanel.Width - 6, _StatusBar.Height - 6);
            Point location = new Point(x, 3);
            _ProgressBar.Location = location;
            _ProgressBar.Size = size;
        }

        private void _StatusBar_Resize(object sender, EventArgs e)
        {
            AdjustProgressBar();
        }

        #region IStatus Members

        public IProgress Progress
        {
            get { return _Progress; }
        }

        public string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                ThreadStart d = new ThreadStart(() =>
                        {
                            _MsgPanel.Text = this.Message;
                        });

                // The progress bar is a child of the status bar and shares its thread; Invoke runs
                // the update synchronously on that thread.
                if (_ProgressBar.InvokeRequired)
                    _StatusBar.Invoke(d);
                else
                    d();
            }
        }

        #endregion

        #region IControl Members

        public bool Visible
        {
            // Visible, Size and Location return fixed values, and their setters ignore input.
            get { return false; }
            set { }
        }

        public Size Size
        {
            get { return new Size(); }
            set { }
        }

        public void Show()
        {
        }

        public Point Location
        {
            get { return new Point(); }
            set { }
        }

        public void Hide()
        {
        }

        public string Name
        {
            get { throw new Exception("The method or operation is not implemented."); }
            set { }
        }

        public bool Enabled
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion
    }
}
