/*
 * Dock panel that hosts a modal editor for a property. On the edit-value command it takes the
 * PropertyViewModel from the command parameter, lets the modal editor edit the unconverted value,
 * and assigns the result back to the view model's Value.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Galmeria.Utils;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Studio.WPF.ProprtyGridNew.Editors
{
    /// <summary>
    /// Interaction logic for PropertyEditorModal.xaml
    /// </summary>
    public partial class PropertyEditorModal : DockPanel
    {
        public PropertyEditorModal()
        {
            // Registers the panel with DiagnosticsService before building the XAML content.
            DiagnosticsService.AddRef(this);
            InitializeComponent();
        }
        public IModalEditor ModalEditor { get; set; }
        /// <summary>
        /// Does nothing when no modal editor is set or the parameter is not a PropertyViewModel.
        /// </summary>
        protected void OnEditValueCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            var pvm = executedRoutedEventArgs.Parameter as PropertyViewModel;
            if (ModalEditor != null && pvm != null)
            {
                pvm.Value = ModalEditor.EditValue(pvm.CustomTypeDescriptor, pvm.Property, pvm.NotConvertedValue);
            }
        }
    }
}
