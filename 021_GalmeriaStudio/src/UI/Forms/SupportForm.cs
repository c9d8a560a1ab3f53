/*
 * Builds the technical-support dialog from the AppInfo of the running program: a label with its
 * name, version and company, a link that opens a new mail to the support address, a link that
 * opens the support site, and an OK button.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Studio.Core
{
	/// <summary>
	/// How to reach support: the program, its version and the support address and site of AppInfo.
	/// </summary>
	public class SupportForm : Form
	{
		public SupportForm()
		{
			IAppInfo info = Galmeria.Studio.Core.AppInfo.appInfo;
			Text = "Техническая поддержка";
			Size = new Size(400, 200);
			StartPosition = FormStartPosition.CenterParent;
			var text = new Label();
			text.Dock = DockStyle.Top;
			text.Height = 60;
			text.Text = info.Name + " " + info.Version + "\r\n" + info.Company;
			var mail = new LinkLabel();
			mail.Dock = DockStyle.Top;
			mail.Text = info.SupportEmail;
			mail.LinkClicked += delegate { Process.Start("mailto:" + info.SupportEmail); };
			var site = new LinkLabel();
			site.Dock = DockStyle.Top;
			site.Text = info.SupportInet;
			site.LinkClicked += delegate { Process.Start(info.SupportInet); };
			var ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			AcceptButton = ok;
			// Docked controls are laid out starting from the last one added, so the label ends up
			// at the top, the mail link below it, then the site link, with OK at the bottom.
			Controls.Add(site);
			Controls.Add(mail);
			Controls.Add(text);
			Controls.Add(ok);
		}
	}
}
