using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms.Docking;

namespace Galmeria.Studio.UI.Forms
{
	/// <summary>
	/// The Studio's main window: the main menu and the tool bars at the top, the status bar at the bottom and
	/// the docking area (the browser of documents in the middle, the bars at the sides) between. The adapters
	/// of UI.Bars fill the menu and the tool bars; WindowBuilder puts the browser in. Closing it by the user
	/// hides it (Startup.HideWhenClose) or quits the Studio; Studio._Quit sets _exit_command and closes it.
	/// </summary>
	internal class MainForm : Form, IMainForm
	{
		internal bool _exit_command;
		internal ToolStripContainer toolStripContainer;
		private readonly StatusBar _statusBar;
		private readonly DockingManager _docking;

		public MainForm()
		{
			Text = "Galmeria Studio";
			Size = new Size(1024, 768);
			StartPosition = FormStartPosition.WindowsDefaultBounds;

			toolStripContainer = new ToolStripContainer();
			toolStripContainer.Dock = DockStyle.Fill;
			_statusBar = new StatusBar();
			_statusBar.ShowPanels = true;
			_statusBar.Dock = DockStyle.Bottom;
			MainMenuStrip = new MenuStrip();
			MainMenuStrip.Dock = DockStyle.Top;

			Controls.Add(toolStripContainer);
			Controls.Add(_statusBar);
			Controls.Add(MainMenuStrip);

			_docking = new DockingManager(toolStripContainer.ContentPanel);
			_docking.ConfigFile = Path.Combine(Galmeria.Studio.Core.Directories.directories.LocalUserSettings, "StudioDocking.xml");
			Status = new StatusBarWrapper(_statusBar);
		}

		public DockingManager Docking
		{
			get { return _docking; }
		}

		public ICommandBar MainMenu { get; set; }

		public ICommandBar ToolBar { get; set; }

		public IStatus Status { get; private set; }

		public IBrowser Browser { get; set; }

		/// <summary>The property bar, registered by the Studio before the add-ins load.</summary>
		public Upp Upp
		{
			get { return UIExtension.Bars["Properties"] as Upp; }
		}

		IUpp IMainForm.Upp
		{
			get { return Upp; }
		}

		public IBars Bars
		{
			get { return UIExtension.Bars; }
		}

		private static string BoundsFile
		{
			get { return Path.Combine(Galmeria.Studio.Core.Directories.directories.LocalUserSettings, "StudioMainForm.txt"); }
		}

		/// <summary>Keeps the window's place and size for the next start.</summary>
		public void SaveConfigs()
		{
			Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
			Directory.CreateDirectory(Path.GetDirectoryName(BoundsFile));
			File.WriteAllText(BoundsFile, string.Join(";", bounds.X, bounds.Y, bounds.Width, bounds.Height, WindowState == FormWindowState.Maximized));
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
				if (File.Exists(BoundsFile))
				{
					string[] parts = File.ReadAllText(BoundsFile).Split(';');
					StartPosition = FormStartPosition.Manual;
					Bounds = new Rectangle(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]));
					if (bool.Parse(parts[4]))
						WindowState = FormWindowState.Maximized;
				}
			}
			catch (Exception exc)
			{
				Galmeria.Studio.Utils.ExceptionLogger.Log(exc);
			}
			base.OnLoad(e);
		}

		/// <summary>Closes the window from any thread.</summary>
		public void SafeClose()
		{
			if (InvokeRequired)
				Invoke(new MethodInvoker(Close));
			else
				Close();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!_exit_command && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				if (Startup.HideWhenClose)
					Hide();
				else
					Core.Studio.Instance.Quit();
			}
			base.OnFormClosing(e);
		}

		public DialogResult ShowDialog(Form form)
		{
			return form.ShowDialog(this);
		}

		public DialogResult ShowDialog(CommonDialog dialog)
		{
			return dialog.ShowDialog(this);
		}

		public DialogResult ShowMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show(this, text, caption, buttons, icon);
		}
	}
}
