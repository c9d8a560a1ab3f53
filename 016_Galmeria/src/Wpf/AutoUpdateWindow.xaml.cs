/*
 * Shows an update notice in a popup pinned to the bottom-right corner of the screen work area.
 * InitAutoUpdateWindow passes the message and site to the popup's UpdateControl. The window closes
 * on that control's close button, a right click on the popup, or 30 seconds after the popup's last
 * size change.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Timers;

namespace Galmeria.Wpf
{
    internal partial class AutoUpdateWindow
    {
        private Timer _timer;

        public AutoUpdateWindow()
        {
            InitializeComponent();
            ((UpdateControl)_popup.Child).CloseButtonClicked += (sender, e) => Close();
        }

        public void InitAutoUpdateWindow(string updateMessage, string site)
        {
            ((UpdateControl)_popup.Child).Message = updateMessage;
            ((UpdateControl)_popup.Child).UpdateSite = site;
        }

        /// <summary>
        /// Sets the window's top past the bottom of the work area by its own height, so it starts
        /// outside the visible area.
        /// </summary>
        private void AutoUpdateWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Точка отправления
            Top = SystemParameters.WorkArea.Height + this.ActualHeight;
        }

        private void _popup_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                e.Handled = true;
                Close();
            }
        }

        private void _popup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Текущий ограничивающий парралелограм экрана
            var area = SystemParameters.WorkArea;
            var contentWidth = area.Width;
            var contentHeight = SystemParameters.WorkArea.Height;

            _popup.PlacementRectangle = SystemParameters.WorkArea;
            _popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Absolute;
            // Example: a 1920x1040 work area and a 300x120 child give offsets 1620 and 920, so the
            // child's bottom-right corner meets the work area's.
            _popup.HorizontalOffset = contentWidth - ((FrameworkElement)_popup.Child).ActualWidth;
            _popup.VerticalOffset = contentHeight - ((FrameworkElement)_popup.Child).ActualHeight;

            // Запуск таймера закрытия окна - 30 сек.
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Dispose();
            }
            _timer = new Timer(30000);
            Action closeDeleg = Close;
            _timer.Elapsed += delegate
            {
                // System.Timers.Timer raises Elapsed on a pool thread, so Close is marshalled onto
                // the window's dispatcher.
                Dispatcher.Invoke(closeDeleg);
            };
            // Each size change stops and disposes the previous timer before starting a new
            // 30-second one, so only one timer is ever running.
            _timer.Start();
            _popup.Visibility = Visibility.Visible;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
