/*
 * Code-behind for a window whose constructor only loads the content defined in its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

using Galmeria.Utils;
using Galmeria.Studio.WPF.DataGridObjects;

namespace Galmeria.Studio.WPF.DataGridObjects
{
    /// <summary>
    /// Interaction logic for UppWindow.xaml
    /// </summary>
    public partial class UppWindow : System.Windows.Window
    {
        public UppWindow()
        {
            InitializeComponent();
        }

        public void SelectObject(object o)
        {
        }
    }
}
