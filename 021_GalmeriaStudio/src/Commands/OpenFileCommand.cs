/*
 * Lets the user pick one existing file and opens it as a document of the chosen type: the document
 * opens the path, gets a browser view, joins the workspace's documents and is then announced as
 * opened. GetFilter fills a static map while it builds the dialog filter, and ShowOpenFileDialog
 * reads that map to turn the chosen filter entry back into a type.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Galmeria.Controls.UI;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;
using StudioTree = Galmeria.Studio.Tree;
using System.Text;
using System.IO;

namespace Galmeria.Studio.Commands
{
	using Studio = Galmeria.Studio.Core.Studio;

	public class OpenFileCommand : StudioCommand
	{
		public override bool Enabled
		{
			get
			{
				return true;
			}
		}

		public override void Do()
		{
			ItemType type;
			string path;

			DialogResult result = ShowOpenFileDialog(Studio.Instance.DocTypes, null, out type, out path);

			if (result != DialogResult.OK)
			{
				return;
			}

			DocType docType = type as DocType;
			IDocument document = docType.Create() as IDocument;

			document.Open(path);

			Studio.Instance.MainForm.Browser.OpenView(document);

			(Studio.Instance.Workspace as Workspace).Documents.Add(document);
			Studio.Instance.Events.documentEvents.RaiseDocumentOpened(document);
		}

		/// <summary>
		/// Maps each 0-based filter entry to the position of its type in items; shared by all calls
		/// and rebuilt by each GetFilter.
		/// </summary>
		private static Hashtable _FilterIndToTypeInd = new Hashtable();
		internal static DialogResult ShowOpenFileDialog(IEnumerable items, string directory, out ItemType type, out string path)
		{
			path = null;
			type = null;

			OpenFileDialog openFileDialog = new OpenFileDialog();

			if ((!String.IsNullOrEmpty(directory)) && (Directory.Exists(directory)))
			{
				openFileDialog.InitialDirectory = directory;
			}

			openFileDialog.Multiselect = false;

			openFileDialog.Filter = GetFilter(items);

			DialogResult result = Studio.Instance.MainForm.ShowDialog(openFileDialog);

			if (result != DialogResult.OK) return result;

			path = openFileDialog.FileName;
			// FilterIndex is 1-based, hence the minus one; the loop below advances the enumerator
			// typeInd + 1 times so that Current is the item at position typeInd.
			int typeInd = (int)_FilterIndToTypeInd[openFileDialog.FilterIndex - 1];
			IEnumerator itEnum = items.GetEnumerator();
			for (int i = 0; i <= typeInd; ++i)
				itEnum.MoveNext();

			type = itEnum.Current as ItemType;
			return result;
		}

		private static string GetFilter(IEnumerable items)
		{
			StringBuilder filter = new StringBuilder();
			_FilterIndToTypeInd.Clear();

			bool first = false;
			int puttedTypesCount = -1;
			int actualTypeInd = -1;
			// Only user types, and types exactly AnyFileDocumentType but not subclasses, that have
			// extensions get an entry; e.g. items [system, user with txt, user without extensions]
			// give a single entry mapped 0 → 1.
			foreach (ItemType type in items)
			{
				++actualTypeInd;
				
				// открываем внешние типы документов и 
				// типы документов пользователя
				if ( type.User || (type.GetType() == typeof(AnyFileDocumentType)) )
				{
					string exts = GetExtsString(type.FileExt);

					// обработка типа
					if (!String.IsNullOrEmpty(exts))
					{
						++puttedTypesCount;
						if (first)
						{
							filter.Append("|");
						}
						else
						{
							first = true;
						}
						// Each entry reads Name(*.txt;*.log)|*.txt;*.log, and entries are joined
						// by |.
						filter.Append(type.Name);
						filter.Append("(");
						filter.Append(exts);
						filter.Append(")|");
						filter.Append(exts);

						_FilterIndToTypeInd.Add(puttedTypesCount, actualTypeInd);
					}
				}
			}
			return filter.ToString();
		}

		/// <summary>
		/// A null or empty array gives an empty string; [txt, log] gives *.txt;*.log.
		/// </summary>
		private static string GetExtsString(string[] exts)
		{
			StringBuilder sb = new StringBuilder();

			if ((exts == null) || (exts.Length == 0))
			{
				return sb.ToString();
			}

			bool first = true;
			foreach (string ext in exts)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					sb.Append(";");
				}
				sb.Append("*.");
				sb.Append(ext);
			}
			
			return sb.ToString();
		}
	}
}
