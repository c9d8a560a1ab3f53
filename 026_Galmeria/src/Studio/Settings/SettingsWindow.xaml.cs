/*
 * Hosts a settings editor in a window: the Settings property passes the list of ISettingsControl
 * items straight through to the inner settings element, and the OK handler applies them before
 * closing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Galmeria.Studio.Settings
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
        }

        public List<ISettingsControl> Settings
        {
            get { return settings.Settings; }
            set { settings.Settings = value; }
        }

        /// <summary>
        /// ApplySettings runs before Close. Closing the window any other way does not reach
        /// ApplySettings in this code.
        /// </summary>
        private void OnOk(object sender, RoutedEventArgs e)
        {
            settings.ApplySettings();
            Close();
        }
    }
}
