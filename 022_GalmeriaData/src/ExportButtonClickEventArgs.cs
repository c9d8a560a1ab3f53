using System.Linq;
using System;
using Galmeria.Studio.Tree;

namespace Galmeria.Data.Forms.WPF
{
    /// <summary>
    /// The objects selected in an export pane when its export button is clicked.
    /// </summary>
    public class ExportButtonClickEventArgs : EventArgs
    {
        public ExportButtonClickEventArgs(IItem[] items)
        {
            ExportableObjects = items.OfType<IExportable>().ToArray();
        }

        public IExportable[] ExportableObjects { get; private set; }
    }
}
