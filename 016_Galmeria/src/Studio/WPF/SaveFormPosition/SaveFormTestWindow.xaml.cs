/*
 * Partial class whose constructor only loads its markup and whose Initialized and Closing handlers
 * have empty bodies.
 */
using System;
using System.ComponentModel;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
    public partial class SaveFormTestWindow
    {
        public SaveFormTestWindow()
        {
            InitializeComponent();
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
        }

        private void Window_Closing(object sender, CancelEventArgs cancelEventArgs)
        {
        }
    }
}
