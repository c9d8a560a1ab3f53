/*
 * Window with a button that closes it and a SendStack flag, defaulting to true, that callers can
 * read or set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Utils
{
    /// <summary>
    /// Логика взаимодействия для UserWarningOutOfMemoryForm.xaml
    /// </summary>
    internal partial class UserWarningOutOfMemoryForm : Window
    {
        public UserWarningOutOfMemoryForm()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public bool SendStack
        {
            get { return _sendStack; }
            set { _sendStack = value; }
        }

        private bool _sendStack = true;

    }
}
