/*
 * Shows message boxes for confirming a file overwrite and reporting a missing file, taking texts
 * and captions from resources and formatting the path into the message.
 */
using System.IO;
using System.Windows.Forms;
using Galmeria.Studio.Properties;

namespace Galmeria.Studio.Utils
{
	/// <summary>
	/// Стандартный класс сообщений. Существует из-за локализации и можно добавить общие действия.
	/// </summary>
	public class MessageBoxes
	{
		public static bool ConfirmFileOverride(IWin32Window form, string path)
		{
			DialogResult result = MessageBox.Show(form, 
				string.Format(Resources.MessageConfirmFileOverride, path), Resources.CaptionConfirmFileOverride,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			return result == DialogResult.Yes;
		}

		public static bool CheckFileOverride(IWin32Window form, string path)
		{
			// A missing file returns true with no prompt; otherwise the user's Yes or No decides.
			return !File.Exists(path) || ConfirmFileOverride(form, path);
		}

		public static void FileNotFound(IWin32Window form, string path)
		{
			MessageBox.Show(form, string.Format(Resources.FileNotFound, path), Resources.FileReadingError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}
}
