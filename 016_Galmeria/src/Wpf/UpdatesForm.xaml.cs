/*
 * A dialog that shows an update-check message and an optional download location, with Message and
 * UpdateSite raising PropertyChanged for bindings. The download button starts a process for that
 * location and closes the dialog whether or not the start succeeds.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Galmeria.Studio.Core;

namespace Galmeria.Wpf
{
    /// <summary>
    /// Interaction logic for UpdatesForm.xaml
    /// </summary>
    internal partial class UpdatesForm : Window, INotifyPropertyChanged
    {
        public string ProductName
        {
            get
            {
                // Russian text meaning "Checking for available updates", followed by the
                // application name.
                return "Проверка наличия обновлений " + AppInfo.appInfo.Name;
            }
        }

        public UpdatesForm()
        {
            this.InitializeComponent();
        }

        public UpdatesForm(string updateMessage, string site)
        {
            this.InitializeComponent();

            this.Message = updateMessage;
            this.UpdateSite = site;
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; OnPropertyChanged("Message"); }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        private string _updateSite;
        public string UpdateSite
        {
            get { return _updateSite; }
            set
            {
                _updateSite = value;
                // A null or empty site disables the hyperlink, and a later non-empty value does
                // not enable it again. The setter uses _hyperLink, so it needs InitializeComponent
                // to have run first.
                if (string.IsNullOrEmpty(_updateSite))
                {
                    _hyperLink.IsEnabled = false;
                }
                OnPropertyChanged("UpdateSite");
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DownlowdButton_Click(object sender, RoutedEventArgs e)
        {
            // Any failure to start the process is swallowed, and finally closes the window in both
            // cases.
            try
            {
                Process p = new Process();
                p.StartInfo = new ProcessStartInfo(UpdateSite);
                p.Start();
            }
            catch (Exception)
            {
            }
            finally
            {
                this.Close();
            }
        }
    }
}
