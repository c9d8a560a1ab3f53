using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Galmeria.Studio.Settings;

namespace Galmeria.CAE.AutoTest
{
	/// <summary>
	/// Логика взаимодействия для CompareSettingsControl.xaml
	/// </summary>
	public partial class CompareSettingsControl : ISettingsControl
	{
        public CompareSettingsControl()
		{
			this.InitializeComponent();
            // Fields are filled from the Test values once at construction, so edits made elsewhere
            // later are not shown.
            commandPath.Text = Test.CompareCommand;
            commandArgs.Text = Test.CompareCommandArgs;
		}


        private void BrowseButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The dialog is shown without an owner window.
            var dlg = new System.Windows.Forms.OpenFileDialog { Filter = "Executable files (*.exe)|*.exe" };
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var fileName = dlg.FileName;
                commandPath.Text = fileName;
            }
        }

        #region ISettingsControl Members
        /// <summary>
        /// Explicit implementations; these strings identify the page and its category to the
        /// settings host.
        /// </summary>
        string ISettingsControl.Text
        {
            get { return "CompareSettings"; }
        }

        string ISettingsControl.Category
        {
            get { return "SamplesAutoTest"; }
        }

        UserControl ISettingsControl.Control
        {
            get { return this; }
        }
        #endregion

        /// <summary>
        /// Copies the text boxes into Test and persists them; the text is not validated, so an
        /// empty path is stored as well.
        /// </summary>
        public void ApplySettings()
        {
            Test.CompareCommand = commandPath.Text;
            Test.CompareCommandArgs = commandArgs.Text;
            Test.SaveCompareCommand();
        }
    }
}
