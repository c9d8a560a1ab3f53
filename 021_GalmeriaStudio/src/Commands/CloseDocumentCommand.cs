using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.Commands
{
	using Studio = Galmeria.Studio.Core.Studio;

	public class CloseDocumentCommand: StudioCommand
	{
		#region Properties

		/// <summary>
		/// Closing is offered only while a document is active.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return Studio.Instance.ActiveDocument != null;
			}
		}
		#endregion

		#region Command Members

		public override void Do()
		{
			IDocument doc = Studio.Instance.ActiveDocument;
			// Its views close where they are shown (their tabs go), and the active item becomes the document
			// of the view left active, or none.
			var views = new System.Collections.Generic.List<IView>();
			foreach (IView view in Studio.Instance.MainForm.Browser.Views)
				if (view.Document == doc)
					views.Add(view);
			foreach (IView view in views)
				Studio.Instance.MainForm.Browser.CloseView(view);
			doc.Close();
			Studio.Instance.ActiveItem = Studio.Instance.MainForm.Browser.ActiveDocument;
		}
		#endregion
	}
}
