/*
 * Dialog window whose OK button tells its settings member to apply its settings, then closes the
 * window.
 */
using Galmeria.Kit;
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.CAE.AutoTest
{
    /// <summary>
    /// Interaction logic for ComparesettingsWindow.xaml
    /// </summary>
    public partial class CompareSettingsWindow : Window
    {
        public CompareSettingsWindow()
        {
            InitializeComponent();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Settings are applied first, so the window closes only after ApplySettings returns.
            this.settings.ApplySettings();
            Close();
        }
    }
}
