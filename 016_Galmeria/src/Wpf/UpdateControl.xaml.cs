/*
 * Control that shows an update message and the product name and offers a download link and a close
 * action. Both actions end by raising CloseButtonClicked for whoever subscribes.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Windows.Input;

namespace Galmeria.Wpf
{
    /// <summary>
    /// Логика взаимодействия для UpdateControl.xaml
    /// </summary>
    public partial class UpdateControl
    {
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(UpdateControl));
        public static readonly DependencyProperty ProductNameProperty = DependencyProperty.Register("ProductName", typeof(string), typeof(UpdateControl));

        private string _updateSite;

        public UpdateControl()
        {
            InitializeComponent();
            ProductName = Studio.Core.AppInfo.appInfo.Name;
        }

        public string Message
        {
            get { return GetValue(MessageProperty).ToString(); }
            set { SetValue(MessageProperty, value); }
        }

        public string ProductName
        {
            get { return GetValue(ProductNameProperty).ToString(); }
            set { SetValue(ProductNameProperty, value); }
        }

        public string UpdateSite
        {
            get { return _updateSite; }
            set
            {
                _updateSite = value;
                // An empty or null site disables the hyperlink; this setter never enables it
                // again.
                if (string.IsNullOrEmpty(_updateSite))
                {
                    _hyperLink.IsEnabled = false;
                }
            }
        }

        private void _downloadBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starting the site string as a process can fail, for example when the site is
                // empty. Any exception is ignored, and the finally block still raises
                // CloseButtonClicked.
                Process.Start(new ProcessStartInfo(UpdateSite));
            }
            catch (Exception)
            {
            }
            finally
            {
                InvokeCloseButtonClicked(EventArgs.Empty);
            }
        }

        public event EventHandler CloseButtonClicked;
        public void InvokeCloseButtonClicked(EventArgs e)
        {
            // Nothing happens when no handler is attached.
            if (CloseButtonClicked != null)
                CloseButtonClicked(this, e);
        }

        private void _closeBtn_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The close element reacts on mouse down and raises the same event as a finished
            // download.
            InvokeCloseButtonClicked(EventArgs.Empty);
        }
    }
}
