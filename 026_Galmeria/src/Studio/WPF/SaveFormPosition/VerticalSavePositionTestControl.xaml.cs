/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
    /// <summary>
    /// VerticalSavePositionTestControl.xaml 的交互逻辑
    /// </summary>
    public partial class VerticalSavePositionTestControl : UserControl
    {
        public VerticalSavePositionTestControl()
        {
            // Builds the control's visual tree from the XAML; without it the control stays empty.
            this.InitializeComponent();
        }
    }
}
