/*
 * Code-behind for the settings dialog. It binds the window to the view model and handles the
 * folder-picking and confirm buttons, so that OK makes the caller's ShowDialog return true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Guard;

namespace Galmeria.RBim.ProjectSettings.Command
{
    /// <summary>
    /// Логика взаимодействия для ProjectSettingsWindow.xaml
    /// </summary>
    public sealed partial class ProjectSettingsWindow
    {
        private readonly ProjectSettingsViewModel _viewModel;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        /// <param name="viewModel">Вью модель</param>
        public ProjectSettingsWindow(ProjectSettingsViewModel viewModel)
        {
            Guard.ThrowIf.Argument.IsNull(viewModel, nameof(viewModel));

            InitializeComponent();
            _viewModel = viewModel;
            // Set after InitializeComponent so that the XAML bindings resolve against the view
            // model.
            DataContext = _viewModel;
        }

        private void SelectButtonOnClick(object sender, RoutedEventArgs e)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Written through the view model so that its PropertyChanged updates any bound
                    // control. A cancelled dialog leaves the folder unchanged.
                    _viewModel.FamiliesFolder = dialog.SelectedPath;
                }
            }
        }

        private void OkButtonOnClick(object sender, RoutedEventArgs e)
        {
            
            DialogResult = true;
            this.Close();
        }
    }
}
