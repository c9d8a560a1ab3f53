/*
 * Command that opens a view of the active document and first shows an "Открытие <path>" status
 * message. It is offered only while a document is active and is always enabled then.
 */
namespace Galmeria.Studio.Commands
{
    using System.Windows.Forms;
    using Galmeria.Studio.Attributes;
    using Galmeria.Studio.Core;
    using Galmeria.Studio.Solution;
    using Kit = Galmeria.Kit;
    using StudioKit = global::Studio.Kit;

    /// <summary>
    /// Команда для открытия указанного вида активного документа
    /// </summary>
    public class OpenViewCommand : Core.ICommand
    {
        #region ICommand Members

        public object Target { get { return null; } set { } }

        public bool Supported { get { return (Studio.Instance.ActiveDocument != null); } }

        /// <summary>
        /// Always true, so whether the command is offered depends only on Supported.
        /// </summary>
        public bool Enabled { get { return true; } }

        public void Do()
        {
            // Reads ActiveDocument, which Supported guarantees is present.
            IDocument doc = Studio.Instance.ActiveDocument;
            // The status text is set before OpenView, so it is already shown while the view is
            // being opened.
            Studio.Instance.MainForm.Status.Message = string.Format("Открытие {0}", doc.Path);
            doc.OpenView();
        }

        #endregion
    }
}
