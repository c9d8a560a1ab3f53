/*
 * Code-behind for a user control whose content and layout come entirely from its XAML.
 */
using System.Windows.Controls;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
    /// <summary>
    /// Interaction logic for VerticalSavePositionTestControl.xaml
    /// </summary>
    public partial class VerticalSavePositionTestControl : UserControl
    {
        public VerticalSavePositionTestControl()
        {
            InitializeComponent();
        }
    }
}
