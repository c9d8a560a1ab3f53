using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Studio.Commands
{
	/// <summary>
	/// The Studio's options: its general settings (ConfigGeneral) in a property grid.
	/// </summary>
	public class OptionsForm : Form
	{
		public OptionsForm()
		{
			Text = "Параметры";
			Size = new Size(480, 420);
			StartPosition = FormStartPosition.CenterParent;
			var grid = new System.Windows.Forms.PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = Core.Studio.Instance.Config;
			var ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			AcceptButton = ok;
			Controls.Add(grid);
			Controls.Add(ok);
		}
	}
}
