/*
 * Represents a project in the tree and keeps a flat list of its documents in step with its child
 * tree. Collection changes on the project's children, and on each tracked document's children, add
 * or remove list entries. They also hook path and category notifications, raise project events and
 * mark the project dirty. Serialize writes an XML file with nested File elements and the custom
 * Object. Deserialize optionally backs up the project folder, rebuilds the document tree from that
 * XML and restores or creates Object. Failures in either are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Serialization;

using Galmeria.Studio.Core;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.Studio.UI;
using System.Collections;
using System.Windows;

using Galmeria.Wpf.WeekEventManagers;

namespace Galmeria.Studio.Solution
{
	/// <summary>
	/// T is the type of the custom object held in Object and stored under the Custom element.
	/// </summary>
	internal class Project<T> : PersistentItem<T>, IProject, IWeakEventListener
		where T: class
	{
		#region Fields

		private DocumentList _Documents = new DocumentList();
		#endregion

		#region Constructor
		public Project(PrjType pt)
			: base(pt)
		{
			base.IsCategorized = true;
			// The handlers are kept in fields so RemoveDocument can unsubscribe the same delegate
			// instances it subscribed.
			_documentPathChangedHandler = new EventHandler(document_PathChanged);
			_itemCollectionChanged = new EventHandler<ItemCollectionChangeEventArgs>(Items_CollectionChanged);
			// Only the project's own Children are hooked here; AddDocument hooks each document's
			// Children, so documents nested at any depth are tracked too.
			Children.CollectionChanged += new EventHandler<ItemCollectionChangeEventArgs>(Items_CollectionChanged);
		}
		#endregion

		#region Methods

		public override Enum Image
		{
			get
			{
				// Falls back to the base image when the project type has no small icon.
				if (PrjType.IconSmall == null)
					return base.Image;
				else
					return PrjType.IconSmall;
			}
		}

		#region Events Handlers

		/// <summary>
		/// Moved and Add both register the document and raise DocumentAdded, while Removing
		/// unregisters it before raising DocumentRemoving. RemovingAndAdding and any other action
		/// leave the list as is. Every call, even for a non-document element, marks the project
		/// dirty.
		/// </summary>
		private void Items_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
		{
			IDocument document = e.Element as IDocument;
			if (document != null)
			{
				switch (e.Action)
				{
					case ItemCollectionChangeAction.RemovingAndAdding:
						break;
					case ItemCollectionChangeAction.Moved:
						AddDocument(document);
						Core.Studio.Instance.Events.ProjectEvents.RaiseDocumentAdded(document);
						break;
					case ItemCollectionChangeAction.Add:
						AddDocument(document);
						Core.Studio.Instance.Events.ProjectEvents.RaiseDocumentAdded(document);
						break;
					case ItemCollectionChangeAction.Removing:
						RemoveDocument(document);
						Core.Studio.Instance.Events.ProjectEvents.RaiseDocumentRemoving(document);
						break;
					default:
						break;
				}
			}
			SetDirty();
		}

		#endregion

		#endregion

		#region Document Methods

		EventHandler<ItemCollectionChangeEventArgs> _itemCollectionChanged;
		EventHandler _documentPathChangedHandler;

		private void RemoveDocument(IDocument document)
		{
			document.PathChanged -= _documentPathChangedHandler;
			document.Children.CollectionChanged -= _itemCollectionChanged;
			Documents.Remove(document);
		}

		private void AddDocument(IDocument document)
		{
			document.PathChanged += _documentPathChangedHandler;
			try
			{
				CategoryChangedWeakEventManager.AddListener(document, this);
			}
			catch (NotImplementedException)
			{
				// Mono's WindowsBase has no WeakEventManager.GetCurrentManager: there a category change of
				// the document does not mark the project dirty.
			}
			document.Children.CollectionChanged += _itemCollectionChanged;
			Documents.Add(document);
		}

		private void document_PathChanged(object sender, EventArgs e)
		{
			SetDirty();
		}

		private void document_CategoryChanged()
		{
			SetDirty();
		}

		#endregion

		IDocuments IProject.Documents
		{
			get { return _Documents; }
		}

		/// <summary>
		/// Linear search comparing each document's Object by reference; returns null when no
		/// document wraps the given object.
		/// </summary>
		public IDocument GetDocument(object document)
		{
			foreach (IItemObject item in Documents)
				if (item.Object == document)
					return (IDocument)item;
			return null;
		}

		#region IProject Members

		public string DataBasePath { get; set; }
		public bool IsDefaultDataBase { get; set; }

		public DocumentList Documents
		{
			get { return _Documents; }
		}

		public IPrjType PrjType
		{
			// Null when ItemType is not a PrjType.
			get { return ItemType as PrjType; }
		}

		protected override void Serialize()
		{
			IStatus status = Core.Studio.Instance.MainForm.Status;
			try
			{
				status.Progress.Visible = true;
				status.Progress.Value = status.Progress.Min;
				status.Message = "Сохранение " + Path;
				// Сохраним предыдущую версию проекта в случае сбоя во время сериализации
				if (File.Exists(Path))
					File.Copy(Path, Path + ".backup" , true);

				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				using (XmlWriter writer = XmlWriter.Create(Path, settings))
				{
					writer.WriteStartDocument();
					writer.WriteStartElement("Project");
					writer.WriteAttributeString("Type", PrjType.Name);
					writer.WriteAttributeString("Name", Name);
					writer.WriteAttributeString("Version", Version.ToString());
					writer.WriteStartElement("Files");
					// Only IDocument children are written, and WriteDocument recurses into their
					// children, so the File elements nest like the tree.
					WriteDocuments(writer, Children);
					writer.WriteEndElement();
					// With a null Object the Custom element is left out, and on load Deserialize
					// then creates a fresh object from the project type.
					if (Object != null)
					{
						writer.WriteStartElement("Custom");
						XmlSerializer xmlSerializer = new XmlSerializer(Object.GetType());
						xmlSerializer.Serialize(writer, Object);
						writer.WriteEndElement();
					}
					status.Progress.Value = status.Progress.Max;
					writer.WriteEndElement();
					writer.WriteEndDocument();
				}
			}
			catch (Exception exc)
			{
				ExceptionLogger.Log(exc);
			}
			// Progress and message are reset after the try, both on success and after a logged
			// failure.
			status.Progress.Visible = false;
			status.Message = "";
		}

		private void WriteDocuments(XmlWriter writer, IEnumerable enumerable)
		{
			foreach (object o in enumerable)
			{
				IDocument document = o as IDocument;
				if (document != null)
					WriteDocument(writer, document);
			}
		}

		private void WriteDocument(XmlWriter writer, IDocument document)
		{
			// A document with no type name is skipped, and so are its children, because the
			// recursion happens inside this element.
			if (document == null || document.DocType == null || string.IsNullOrEmpty(document.DocType.Name))
				return;
			writer.WriteStartElement("File");
			// Сохраняем относительный путь к документу - это позволит перемещать проект вместе с документами
			writer.WriteAttributeString("Path", IO.GetRelatedPath(Path, document.Path));
			writer.WriteAttributeString("Type", document.DocType.Name);
			writer.WriteAttributeString("Category", document.Category);
			writer.WriteAttributeString("Version", document.Version.ToString());
			WriteDocuments(writer, document.Children);
			writer.WriteEndElement();
		}

		protected override void Deserialize()
		{
			IStatus status = Core.Studio.Instance.MainForm.Status;
			try
			{
				status.Progress.Visible = true;
				status.Progress.Value = status.Progress.Min;
				status.Message = "Загрузка " + Path;
				// Backups are made only when the setting asks for them before opening; ClearBackup
				// runs first so its pruning counts only the older folders, not the one MakeBackup
				// adds.
				if (Core.Studio.Instance.Config.BackupAction == ConfigGeneral.MakeBackup.BeforeOpen)
				{
					if (Core.Studio.Instance.Config.ClearBackup)
						ClearBackup();
					MakeBackup();
				}
				XmlDocument xmldoc = new XmlDocument();
				// With no resolver, external resources referenced by the file are not fetched
				// while loading.
				xmldoc.XmlResolver = null;
				xmldoc.Load(Path);
				// A missing Files element gives null, which ReadDocuments treats as no documents.
				XmlElement docs_node = (XmlElement)xmldoc.SelectSingleNode("/Project/Files");
				ReadDocuments(docs_node, this);

				XmlNode custom_node = xmldoc.SelectSingleNode("/Project/Custom");
				if (custom_node != null)
				{
					// The Custom element's inner XML is read as type PrjType.Object and cast to T;
					// a mismatch throws and is logged like any load error.
					XmlSerializer xmlSerializer = new XmlSerializer(PrjType.Object);
					using (StringReader reader = new StringReader(custom_node.InnerXml))
						Object = (T)xmlSerializer.Deserialize(reader);
				}
				else
				{
					IItemObject io = PrjType.Create();
					io.Create();
					Object = (T)io.Object;
				}
				status.Progress.Value = status.Progress.Max;
			}
			catch (Exception exc)
			{
				ExceptionLogger.Log(exc);
			}
			status.Progress.Visible = false;
			status.Message = "";
		}

		/// <summary>
		/// Prunes this project's backup folders, found as subfolders of "backup" beside the project
		/// file whose names start with the file name without extension. Oldest creation time goes
		/// first, and enough are deleted that the next MakeBackup leaves at most BackupCount.
		/// Example: BackupCount 5 gives max_count 4, so with 6 folders 6 - 4 = 2 are removed. Any
		/// exception, such as a missing backup folder, returns false.
		/// </summary>
		private bool ClearBackup()
		{
			try
			{
				string backup_dir = System.IO.Path.GetDirectoryName(Path);
				string prj_short_name = System.IO.Path.GetFileNameWithoutExtension(Path);
				backup_dir = System.IO.Path.Combine(backup_dir, "backup");
				List<string> list = new List<string>();
				foreach (string d in Directory.GetDirectories(backup_dir))
				{
					string short_name = System.IO.Path.GetFileName(d);
					if (short_name.StartsWith(prj_short_name))
						list.Add(d);
				}
				list.Sort((string d1, string d2) =>
				{
					DateTime c1 = Directory.GetCreationTime(d1);
					DateTime c2 = Directory.GetCreationTime(d2);
					return DateTime.Compare(c1, c2);
				});
				int max_count = (int)Core.Studio.Instance.Config.BackupCount - 1;
				if (max_count <= list.Count)
				{
					int count = list.Count - max_count;
					// Matters when BackupCount is 0: max_count is -1, count would be list.Count +
					// 1, and the clamp makes it delete every folder instead.
					if (count > list.Count)
						count = list.Count;
					for (int i = 0; i < count; i++)
						Directory.Delete(list[i], true);
				}
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		private bool MakeBackup()
		{
			try
			{
				string backup_dir = "backup" + System.IO.Path.DirectorySeparatorChar;
				backup_dir += System.IO.Path.GetFileNameWithoutExtension(Path);
				backup_dir += " ";
				backup_dir += DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
				
				string project_dir = System.IO.Path.GetDirectoryName(Path);
				backup_dir = System.IO.Path.Combine(project_dir, backup_dir);
				Directory.CreateDirectory(backup_dir);
				// The directory predicate is true only for folders named "backup", the folder the
				// copy is written into; the file predicate is never true.
				IO.CopyDirectory(project_dir, backup_dir, (string dirPath) => {
					return System.IO.Path.GetFileName(dirPath) == "backup";
				}, (string file) => {
					return false;
				});
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads only the direct File children of elem; deeper levels come from ReadDocument
		/// recursing with the new document as parent.
		/// </summary>
		private void ReadDocuments(XmlElement elem, IItemComposite parent)
		{
			if (elem == null)
				return;
			XmlNodeList nl = elem.SelectNodes("File");
			if (nl == null)
				return;
			foreach (XmlElement doc_node in nl)
				ReadDocument(doc_node, parent);
		}

		/// <summary>
		/// Resolves the stored relative path against the project file and looks up the type by
		/// name. An unknown type shows a warning and skips the element with all its nested files.
		/// For AnyFileDocumentType a missing file does the same and, when parent is the project,
		/// marks it dirty, so a later save writes the project without that entry.
		/// </summary>
		private void ReadDocument(XmlElement doc_node, IItemComposite parent)
		{
			string relative_path = doc_node.GetAttribute("Path");
			string full_path = IO.GetFullPath(Path, relative_path);
			string doc_type_name = doc_node.GetAttribute("Type");
			string category = doc_node.GetAttribute("Category");
			if (category == null)
				category = "";
			IDocumentType doc_type = Core.Studio.Instance.DocTypes[doc_type_name];
			if (doc_type == null)
			{
				GalvaRio.Utils.MessageBox.Show("Документ типа \"" + doc_type_name + "\" не найден. Возможно этот документ был переименован в новой версии приложения.", "Ошибка открытия документа",
					Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
				return;
			}
			IDocument doc = doc_type.Create() as IDocument;
			doc.Category = category;
			if (doc_type is AnyFileDocumentType)
				if (!File.Exists(full_path))
				{
					GalvaRio.Utils.MessageBox.Show("Документ \"" + full_path + "\" не найден.", "Ошибка открытия документа",
						Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
					IProject project = parent as IProject;
					if (project != null)
						project.IsDirty = true;
					return;
				}
			if (full_path != null)
			{
				doc.Create(full_path);
				// Adding to parent.Children fires the collection handler, which registers the
				// document in Documents and marks the project dirty even during loading.
				parent.Children.Add(doc);
				// Nested files are read only after the document joins the tree, so its Children
				// are already hooked and the nested documents get registered too.
				ReadDocuments(doc_node, parent: doc);
			}
		}

		#endregion

		protected override void SetPath(string path)
		{
			base.SetPath(path);
			// The name follows the file name without extension, so "...\Demo.prj" gives "Demo".
			this.Name = System.IO.Path.GetFileNameWithoutExtension(path);
		}

		public override void Close()
		{
			// ProjectClosing is raised before the base close runs.
			Core.Studio.Instance.Events.projectEvents.RaiseProjectClosing(this);
			base.Close();
		}

		protected override void OnNameChanged()
		{
			base.OnNameChanged();
			UpdateText();
		}

		private void UpdateText()
		{
			Text = Name;
		}

		/// <summary>
		/// Only category changes are handled, marking the project dirty; returning false tells the
		/// WPF weak-event manager that any other event was not handled.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(CategoryChangedWeakEventManager))
			{
				document_CategoryChanged();
				return true;
			}
			return false;
		}
	}
}
