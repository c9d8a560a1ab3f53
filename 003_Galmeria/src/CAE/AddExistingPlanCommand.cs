/*
 * Lets the user pick one .dwg file and attaches it to the active tree item as a new plan document.
 * A file picked outside the active item's folder can first be copied there if the user agrees; the
 * copy is refused when a file of that name already exists there. A path already held by a project
 * document, compared case-insensitively, stops the command. After the document is opened and
 * added, the project is saved, the plan's wizard is shown, and the new document becomes the active
 * item.
 */
using System;
using System.IO;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using System.Windows.Forms;
using Galmeria.Utils;

namespace Galmeria.CAE
{
  public class AddExistingPlanCommand: CaeProjectCommand
	{
		public override void Do()
		{
			IDocumentType documentType = CaeApplication.Studio.DocTypes[typeof(Plan)];
			string projectFolder = Path.GetDirectoryName(Project.Path);
			OpenFileDialog ofd = new OpenFileDialog();
			// The project folder is used as the start folder only when the name is non-empty and
			// the folder exists; otherwise the dialog keeps its default.
			if ((!string.IsNullOrEmpty(projectFolder)) && Directory.Exists(projectFolder))
			{
				ofd.InitialDirectory = projectFolder;
			}
			ofd.Multiselect = false;
			ofd.Filter = documentType.Name + " (*.dwg)|*.dwg";

			if (ofd.ShowDialog() != DialogResult.OK)
				return;

			string path = ofd.FileName;
			// The "inside the project" test uses the folder of the active item's path, not
			// Project.Path. The direct cast throws if the active item is not IPersistent.
			string activeFolder = ((IPersistent)CaeApplication.Studio.ActiveItem).Path;
			string activeProjectFolder = Path.GetDirectoryName(activeFolder);
			// Upper-cased prefix test, so "C:\Proj\a.dwg" counts as inside "c:\proj".
			if (!path.ToUpper().StartsWith(activeProjectFolder.ToUpper()))
				if (MessageBox.Show("Скопировать файл в папку проекта?", "Добавление файла в проект", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					try
					{
						string destFileName = Path.Combine(activeProjectFolder, Path.GetFileName(path));
						// An existing file is never overwritten; the whole command stops instead.
						if (File.Exists(destFileName))
						{
							GalvaRio.Utils.MessageBox.Show("Файл уже существует в папке проекта." + "\n" + destFileName, "Ошибка копирования", BvMessageBoxButton.OK, BvMessageBoxImage.Warning);
							return;
						}
						File.Copy(path, destFileName);
						// From here the copy, not the picked file, is the path that gets
						// registered.
						path = destFileName;
					}
					catch (IOException ex)
					{
						// Only IOException is caught here; the command then ends without adding
						// anything.
						ExceptionLogger.Log(ex, "Во время копирования файла произошла ошибка");
						return;
					}
				}

			// The duplicate check runs after any copy, so it compares the final path.
			foreach (IDocument doc in Project.Documents)
				if (doc.Path.ToLower() == path.ToLower())
				{
					GalvaRio.Utils.MessageBox.Show("Документ с указаным именем уже существует.", "Ошибка добавления документа");
					return;
				}

			IDocument newDocument = documentType.Create() as IDocument;
			newDocument.Open(path);
			CaeApplication.Studio.ActiveItem.Children.Add(newDocument);
			// The project is saved before the wizard runs.
			Project.Save();

			Plan plan = (newDocument as IObjectProvider<object>).Object as Plan;
			plan.ShowWizard();

			CaeAddin.Studio.ActiveItem = newDocument;
		}
	}
}
