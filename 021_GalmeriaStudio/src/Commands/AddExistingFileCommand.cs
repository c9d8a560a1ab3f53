/*
 * Adds an existing file to the active project. It shows an open-file dialog that starts in the
 * project's folder and rejects a path the project already lists. Otherwise it creates a document
 * of the chosen type for that path, attaches it under the project, saves the project and makes the
 * new document active.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Commands
{
	public class AddExistingFileCommand : StudioCommand
	{
		public override bool Supported
		{
			get { return Core.Studio.Instance.ActiveItem is IProject; }
		}

		public override bool Enabled
		{
			get { return true; }
		}

		public override void Do()
		{
			Galmeria.Studio.Solution.IProject project = Core.Studio.Instance.ActiveItem as Solution.IProject;
			
			Solution.ItemType type_doc;
			string file_path = null;

			DialogResult dr = OpenFileCommand.ShowOpenFileDialog(Core.Studio.Instance.DocTypes, Path.GetDirectoryName((Core.Studio.Instance.ActiveItem as IPersistent).Path)
				, out type_doc, out file_path);

			if (dr != DialogResult.OK)
				return;

			// Paths are compared after ToLower, so "C:\A.txt" and "c:\a.txt" count as the same
			// document.
			foreach (IDocument doc in project.Documents)
				if (doc.Path.ToLower() == file_path.ToLower())
				{
					GalvaRio.Utils.MessageBox.Show("Документ с указаным именем уже существует.", "Ошибка добавления документа");
					return;
				}

			Solution.DocType doc_type = type_doc as Solution.DocType;
			Solution.IDocument doc1 = doc_type.Create() as Solution.IDocument;
			doc1.Create(file_path);
			Core.Studio.Instance.ActiveItem.Children.Add(doc1);
			project.Save();
			Core.Studio.Instance.ActiveItem = doc1;
		}
	}
}
