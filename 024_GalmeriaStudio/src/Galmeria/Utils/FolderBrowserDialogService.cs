/*
 * Shows a standard folder picker without a new-folder button and reports whether the user
 * confirmed it. The two shorter overloads pass null for the missing arguments and defer to the
 * three-argument one.
 */
using System.Windows.Forms;
using Galmeria.Utils;

namespace Galmeria.Utils
{
    [CwSingletone(Iface = typeof(IFolderBrowserDialog))]
    internal class FolderBrowserDialogService : IFolderBrowserDialog
    {
        #region IFolderBrowserDialog Members

        public bool ShowDialog(out string path)
        {
            return ShowDialog(null, null, out path);
        }

        public bool ShowDialog(string initPath, out string path)
        {
            return ShowDialog(null, initPath, out path);
        }

        public bool ShowDialog(string description, string initPath, out string path)
        {
            using (FolderBrowserDialog gkdDialog = new FolderBrowserDialog())
            {
                gkdDialog.ShowNewFolderButton = false;

                if (!string.IsNullOrEmpty(description))
                {
                    gkdDialog.Description = description;
                }
                // Null or empty values leave the dialog's defaults in place.
                if (!string.IsNullOrEmpty(initPath))
                {
                    gkdDialog.SelectedPath = initPath;
                }

                var result = gkdDialog.ShowDialog();
                bool isOk = (result == DialogResult.OK);
                // path is assigned even when the dialog is cancelled, so only the return value
                // tells a confirmed choice from a cancelled one.
                path = gkdDialog.SelectedPath;

                return isOk;
            }
        }
        #endregion
    }
}
