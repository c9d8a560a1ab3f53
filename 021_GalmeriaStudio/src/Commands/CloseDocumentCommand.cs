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
			IDocument doc = Studio.Instance.ActiveDocument as IDocument;
			doc.Close();
		}
		#endregion
	}
}
