using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Commands
{
    /// <summary>
    /// Opens Explorer with the active document's file selected.
    /// </summary>
    class ExploreToCommand : ICommand
    {
        public bool Supported
        {
            get
            {
                // Checks the file exists on disk, so unsaved or deleted documents leave the
                // command unsupported.
                return Core.Studio.Instance.ActiveDocument != null && File.Exists(Core.Studio.Instance.ActiveDocument.Path);
            }
        }
        public bool Enabled
        {
            get
            {
                return Supported;
            }
        }

        public object Target { get { return null; } set { } }

        /// <summary>
        /// Do does not check Supported again, so a call with no active document fails on the Path read.
        /// </summary>
        public void Do() {  
            string path = Core.Studio.Instance.ActiveDocument.Path;
            if (String.IsNullOrEmpty(path))
                return;
            // The path is quoted so that spaces in it do not split the /select argument.
            Process.Start ("explorer.exe",String.Format("/select,\"{0}\"",path));  
        }
    }
}
