/*
 * Offers an add-new-file command while the studio's active item is a project; running it shows a
 * modal form seeded with that item.
 */
using System;
using System.Windows.Forms;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.Solution
{
    class AddNewFileCommand : ICommand
    {
        public bool Supported
        {
            get { return Core.Studio.Instance.ActiveItem is IProject; }
        }
        public bool Enabled
        {
            get { return true; }
        }
        public object Target
        {
            get { throw new Exception("The method or operation is not implemented."); }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        public void Do()
        {
            using (var frm = new AddNewFileForm())
            {
                // The form gets the active item before it is shown, and the using block disposes
                // it once the modal dialog closes.
                frm.SetProjectItem(Core.Studio.Instance.ActiveItem);
                Core.Studio.Instance.MainForm.ShowDialog(frm);
            } 
        }

    }
}
