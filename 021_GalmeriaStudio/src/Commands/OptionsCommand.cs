using Galmeria.Studio.Core;

namespace Galmeria.Studio.Commands
{
	/// <summary>
	/// Opens the options dialog modally and disposes it when it closes; OK saves the options.
	/// </summary>
	public class OptionsCommand : StudioCommand
	{
		public override bool Enabled { get { return true; } }

		public override void Do()
		{
			using (OptionsForm optionForm = new OptionsForm())
				if (Core.Studio.Instance.MainForm.ShowDialog(optionForm) == System.Windows.Forms.DialogResult.OK)
					Galmeria.Utils.SettingsManager.SaveSetting(ConfigGeneral.ConfigName);
		}
	}
}
