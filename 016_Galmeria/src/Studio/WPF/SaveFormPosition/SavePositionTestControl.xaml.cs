/*
 * A user control with no behaviour of its own: its constructor only loads the content defined in
 * the XAML by calling InitializeComponent.
 */
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Controls;
using System.Resources;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
    /// <summary>
    /// Interaction logic for SavePositionTestControl.xaml
    /// </summary>
    public partial class SavePositionTestControl : UserControl
    {
        public SavePositionTestControl()
        {
            this.InitializeComponent();
        }
    }
}
