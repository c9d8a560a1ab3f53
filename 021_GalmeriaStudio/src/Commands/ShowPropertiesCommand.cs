/*
 * Shows the bar registered as "Properties", first opening it if it is hidden, then passes the
 * studio's active item to the main form's Upp.Select.
 */
using System.Windows.Forms;

using Galmeria.Studio.Core;
using Galmeria.Studio.UI;
using Galmeria.Studio.UI.Bars;

namespace Galmeria.Studio.Commands
{
	public class ShowPropertiesCommand : StudioCommand, IControlCommand
	{
		private ICommandControl _Control;
		public ICommandControl Control
		{
			get { return _Control; }
			set { _Control = value; }
		}

		public override bool Enabled { get { return true; } }

		public override void Do()
		{
			// The lookup can give null when no bar has that name; then nothing happens.
			ICommandBar bar = Core.Studio.Instance.Bars["Properties"];
			if (bar != null)
			{
				if (!bar.Visible)
					bar.Show();
				Core.Studio.Instance.MainForm.Upp.Select(Core.Studio.Instance.ActiveItem);
			}
		}
	}
}
