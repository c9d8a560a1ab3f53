/*
 * A warning window with one button whose click handler closes it, and a SendStack flag that is
 * kept in a private field and starts as true.
 */
using System.Windows;

namespace Galmeria.Utils
{
    /// <summary>
    /// Interaction logic for UserWarningOutOfMemoryForm.xaml
    /// </summary>
    internal partial class UserWarningOutOfMemoryForm : Window
    {
        public bool SendStack
        {
            get { return _sendStack; }
            set { _sendStack = value; }
        }

        private bool _sendStack = true;

        public UserWarningOutOfMemoryForm()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
