/*
 * Window that passes a unit test root item straight through to its hosted unit test control, which
 * does the displaying.
 */
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// Interaction logic for UnitTestWindow.xaml
    /// </summary>
    internal partial class UnitTestWindow : Window
    {
        public void SetData(UnitTestRootItem unitTestGroopItem)
        {
            this._unitTestControl.SetData(unitTestGroopItem);
        }
        public UnitTestWindow()
        {
            InitializeComponent();
        }


    }
}
