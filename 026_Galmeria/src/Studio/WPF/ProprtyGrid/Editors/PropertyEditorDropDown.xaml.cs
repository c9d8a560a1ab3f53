/*
 * Code-behind for a drop-down property editor. The constructor loads the XAML layout, and the
 * handler wired to the drop-down opening takes no action.
 */
namespace Galmeria.Studio.WPF.ProprtyGrid.Editors
{
    using System.Windows;
    using Galmeria.Studio.Forms;
    using Galmeria.Studio.WPF.PropertyGrid;
    using System.Windows.Controls;
    
    /// <summary>
    /// Interaction logic for PropertyEditorDropDown.xaml
    /// </summary>
    public partial class PropertyEditorDropDown
    {
        public PropertyEditorDropDown()
        {
            InitializeComponent();
        }

        private void PropertyEditorDropDownDropDownOpened(object sender, System.EventArgs e)
        {
        }
    }
}
