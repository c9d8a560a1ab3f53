/*
 * Command that refreshes the views of the active document: supported only while a document is
 * active, always enabled, and it ignores any target set on it.
 */
using Galmeria.Studio.Core;
using Galmeria.Studio.Reflection;
using System.Windows.Forms;

namespace Galmeria.Studio.Solution
{
    public class UpdateViewCommand : ICommand
    {
        #region ICommand Members

        public   object Target
        {
            get
            {
                return null;
            }
            set
            { 

            }
        }

        public   bool Supported
        {
            get
            {
                return Core.Studio.Instance.ActiveDocument != null ;
            }
        }

        public   bool Enabled
        {
            get
            {
                return true;
            }
        }

        public void Do()
        {
            // The active document is read again when Do runs rather than cached, so the command
            // acts on whichever document is active at that moment.
            IDocument doc =Core.Studio.Instance.ActiveDocument;
            doc.UpdateViews();
        }

        #endregion
    }
}
