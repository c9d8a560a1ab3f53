/*
 * A window that carries a stack trace string in Stack and a checkbox that sets a flag shared by
 * every instance, while the button only closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Galmeria.Acad.Net
{
    /// <summary>
    /// StackTraceForm.xaml 的交互逻辑
    /// </summary>
    public partial class StackTraceForm : Window
    {
        public StackTraceForm()
        {
            InitializeComponent();
        }

        public String Stack
        {
            get;
            set;
        }

        /// <summary>
        /// Static, so the checkbox choice outlives this window and is seen by every instance.
        /// </summary>
        public static bool NotShow
        {
            get;
            set;
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            var checkBox = (sender as CheckBox);
            var isChecked = checkBox.IsChecked;
            // IsChecked is a bool?, so false and null (indeterminate) both set the flag to false.
            if (isChecked == true)
            {
                StackTraceForm.NotShow = true;
            }
            else
            {
                StackTraceForm.NotShow = false;
            }
        }
    }
}
