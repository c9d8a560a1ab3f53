 /*
  * Shows an update notice in a popup pinned to the bottom-right corner of the screen work area.
  * The window closes after 30 seconds, on a right click on the popup, or when the UpdateControl's
  * close button is clicked. On load the window itself is moved below the bottom of the work area.
  * Each time the popup changes size, the popup is repositioned and the 30-second timer restarts.
  * The timer raises Elapsed on a thread-pool thread, so the close is marshalled back through the
  * window's Dispatcher.
  */
 using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Timers;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;


namespace Galmeria.Wpf
{
    /// <summary>
    /// Логика взаимодействия для AutoUpdateWindow.xaml
    /// </summary>
    internal partial class AutoUpdateWindow : Window
    {
        private Timer _timer;

        public AutoUpdateWindow(string updateMessage, string site)
        {
            InitializeComponent();

            ((UpdateControl)_popup.Child).Message = updateMessage;
            ((UpdateControl)_popup.Child).UpdateSite = site;
            ((UpdateControl)_popup.Child).CloseButtonClicked += delegate { Close(); };
            // Disposing on Closed releases the timer whichever way the window was closed,
            // including the close button and the timeout.
            Closed += delegate { if (_timer != null) _timer.Dispose(); };
        }

        private void AutoUpdateWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            this.Top = SystemParameters.WorkArea.Height + this.ActualHeight;
        }

        private void _popup_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                e.Handled = true;
                _timer.Stop();
                _timer.Dispose();
                this.Close();
            }
        }

        private void _popup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double width = SystemParameters.WorkArea.Width;
            double height = SystemParameters.WorkArea.Height;

            _popup.PlacementRectangle = SystemParameters.WorkArea;
            _popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Absolute;
            // The offsets place the child's bottom-right corner on the work area's corner; for
            // example, a 1920x1040 work area and a 300x120 child give offsets of 1620 and 920.
            _popup.HorizontalOffset = width - _popup.Child.ActualWidth;
            _popup.VerticalOffset = height - _popup.Child.ActualHeight;

            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
            }
            // Replacing the timer on every resize means the 30 seconds are counted from the most
            // recent layout change.
            _timer = new Timer(30 * 1000); //in milliseconds
            Action closeDeleg = new Action(Close);
            _timer.Elapsed += new ElapsedEventHandler(delegate(object timer, ElapsedEventArgs timerEventArgs) { Dispatcher.Invoke(closeDeleg, null); });
            _timer.Start();

            _popup.Visibility = Visibility.Visible;
        }
    }
}
