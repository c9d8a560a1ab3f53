/*
 * Window that forwards a unit test root item to its embedded control; SetData relies on
 * InitializeComponent having created that control.
 */
using System.Windows;

namespace Galmeria.Studio.UnitTest {
    /// <summary>
    /// Interaction logic for UnitTestWindow.xaml
    /// </summary>
    internal partial class UnitTestWindow : Window {
        public void SetData(UnitTestRootItem unitTestGroopItem) {
            _unitTestControl.SetData(unitTestGroopItem);
        }

        public UnitTestWindow() {
            InitializeComponent();
        }
    }
}
