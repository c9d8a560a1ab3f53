/*
 * A command that is always supported and enabled and ignores any Target it is given; it shows the
 * support form modally and disposes it afterwards.
 */
namespace Galmeria.Studio.Core
{
	public class SupportCommand : ICommand
	{
		public bool Supported
		{
			get { return true; }
		}

		public bool Enabled
		{
			get { return true; }
		}

		public object Target
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public void Do()
		{
			using (Galmeria.Studio.Core.SupportForm form = new Galmeria.Studio.Core.SupportForm())
				form.ShowDialog();
		}
	}
}
