/*
 * Modal property editor. When its edit-value command runs, it hands the command's
 * PropertyViewModel to the assigned IModalEditor and stores the edited result back as the
 * property's value.
 */
using System.Windows;
using System.Windows.Input;
using Galmeria.Kit;
using Galmeria.Studio.WPF.PropertyGrid;
using Galmeria.Utils;

namespace Galmeria.Studio.WPF.ProprtyGridNew.Editors
{
    /// <summary>
    /// Interaction logic for PropertyEditorModal.xaml
    /// </summary>
    public partial class PropertyEditorModal
    {
        public PropertyEditorModal()
        {
            DiagnosticsService.AddRef(this);
            InitializeComponent();
        }

        protected void OnEditValueCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            PropertyViewModel propertyViewModel = executedRoutedEventArgs.Parameter as PropertyViewModel;
            // Does nothing when no editor is assigned or the parameter is not a PropertyViewModel.
            if (ModalEditor != null && propertyViewModel != null)
            {
                // The editor gets the descriptor, the property and the unconverted value; whatever
                // it returns becomes Value.
                propertyViewModel.Value = ModalEditor.EditValue(propertyViewModel.CustomTypeDescriptor, propertyViewModel.Property, propertyViewModel.NotConvertedValue);
            }
        }

        /// <summary>
        /// Must be set before the command runs, or editing is skipped.
        /// </summary>
        public IModalEditor ModalEditor { get; set; }
    }
}
