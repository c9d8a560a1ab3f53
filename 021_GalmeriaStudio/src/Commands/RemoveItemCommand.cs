/*
 * Deletes the active persistent item, but never the workspace itself, after the user confirms in a
 * warning box that names the item's file; any answer other than Yes leaves the item untouched.
 */
using System.Windows.Forms;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using GalvaRio;
using Galmeria.Utils;
using System.IO;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Commands
{
	using Studio = Galmeria.Studio.Core.Studio;

	public class RemoveItemCommand: StudioCommand, ICommand
	{
		public override bool Supported
		{
			get
			{
				// A null or non-persistent item fails the as-check, and the workspace is excluded
				// by its type.
				return Studio.Instance.ActiveItem != null &&
					Studio.Instance.ActiveItem as IPersistent != null &&
					!(Studio.Instance.ActiveItem is Workspace);
			}
		}

		public override bool Enabled
		{
			get
			{
				return true;
			}
		}

		public override void Do()
		{
			IPersistent item = Studio.Instance.ActiveItem as IPersistent;

			if (GalvaRio.Utils.MessageBox.Show("Вы действительно хотите удалить файл \"" + Path.GetFileName(item.Path)
				+ "\" ?", "Подтверждение удаления файла",
				BvMessageBoxButton.YesNo, BvMessageBoxImage.Warning) != BvDialogResult.Yes)
				return;

			item.Remove();
		}
	}
}
