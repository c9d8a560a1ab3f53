/*
 * Toggles a bar whose title matches the menu or tool control bound to this command. The '&'
 * mnemonic markers are stripped first, so "&Output" matches a bar titled "Output".
 */
using Galmeria.Studio.Core;
using Galmeria.Studio.UI;

namespace Galmeria.Studio.Commands
{
	public class ShowBarCommand : StudioCommand, IControlCommand
	{
		private ICommandControl _Control;

		public ICommandControl Control
		{
			get { return _Control; }
			set { _Control = value; }
		}

		public override bool Enabled
		{
			get { return true; }
		}

		public override void Do()
		{
			// Control must be assigned before Do runs. Every bar with a matching Text is toggled,
			// not just the first.
			string name = _Control.Text.Replace( "&", "" );
			foreach( ICommandBar bar in Core.Studio.Instance.Bars )
			{
				if( bar.Text == name )
				{
					if( bar.Visible )
						bar.Hide();
					else
						bar.Show();
				}
			}
		}
	}
}
