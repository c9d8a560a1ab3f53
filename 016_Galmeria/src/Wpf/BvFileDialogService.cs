/*
 * Shows the Win32 save or open file dialog, preset with the given filter, default file name and
 * initial directory, and reports whether the user confirmed it. Both methods copy the dialog's
 * FileName into fileName whatever the outcome, so callers should check the return value before
 * using it. The return value is true only when ShowDialog returns true, and false when it returns
 * false or null.
 */
using System.Collections.Generic;
using System.Windows;
using Galmeria.Utils;

namespace Galmeria.Wpf
{
    [CwSingletone(Iface = typeof(IBvFileDialog))]
    public class BvFileDialogService : IBvFileDialog
    {
        public bool ShowSaveDialog(out string fileName, string filter, string defaultName = null, string initialDir = null)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = filter,
                FileName = defaultName,
                InitialDirectory = initialDir
            };

            var result = dialog.ShowDialog();
            fileName = dialog.FileName;

            return result.GetValueOrDefault() && result != null;
        }

        public bool ShowOpenDialog(out string fileName, string filter, string defaultName = null, string initialDir = null)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = filter,
                FileName = defaultName,
                InitialDirectory = initialDir
            };

            var result = dialog.ShowDialog();
            fileName = dialog.FileName;

            return result.GetValueOrDefault() && result != null;
        }
    }
}
