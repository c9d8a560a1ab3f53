/*
 * Persists the user's list of UGO database files and the UGO category sort order in two config
 * files under the user data folder. Load reads the file list, or starts with an empty root, and
 * registers each listed file that still exists on disk. ShowWizard lets the user edit the list and
 * then saves it. The sort table loads lazily on first access; EditUgoCategoriesOrder saves or
 * reloads it depending on the dialog result.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galmeria.Controls.UI;
using Galmeria.Kit;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using ItemSerializer = Galmeria.Studio.Reflection.ItemSerializer;


namespace Galmeria.Acad
{
	public class UgoFileService : CwComponent
	{
		#region Variables

		[NotCheckedFieldOrPropCwComponent]
		UgoRootFileItem _root;

		/// <summary>
		/// Загрузка
		/// </summary>
		public void Load()
		{
			var path = FilePath;
			if (!File.Exists(path))
			{
				Root = new UgoRootFileItem();
				return;
			}

			// Content that does not deserialize to a UgoRootFileItem falls back to an empty root
			// rather than leaving Root null.
			Root = ItemSerializer.Serializer.Load(path) as UgoRootFileItem;
			if (Root == null)
			{
				Root = new UgoRootFileItem();
			}
			// Each child's Text is treated as a file path; entries whose file is gone stay in the
			// list but are not registered.
			foreach (UgoFileItem item in Root.Children)
			{
				if (File.Exists(item.Text))
					ToolwareModule.UgoBase.AddUgoFile(item.Text);
			}
		}

		/// <summary>
		/// Сохранение
		/// </summary>
		public void Save()
		{
			var path = FilePath;
			if (Root != null && !string.IsNullOrEmpty(path))
			{
				ItemSerializer.Serializer.Save(path, Root);
			}
		}

		/// <summary>
		/// Показать мастер
		/// </summary>
		public void ShowWizard()
		{
			using (var wizardForm = new Acad.UgoBase.UgoFileService.UgoFileWizardForm())
			{
				wizardForm.SetData(Root);
				wizardForm.ShowDialog();
			}
			// Runs whatever the dialog result, so a cancelled wizard still writes the root as it
			// currently stands.
			Save();
		}

		public string FilePath
		{
			get { return Path.Combine(FileDirectory, FileName); }
		}

		public string FileDirectory
		{
			get { return Path.Combine(ToolwareModule.AcadServices.GlobVars.UserDataPath, "UGOBASE"); }
		}
		
		string FileName
		{
			get { return "CustomBases.cfg"; }
		}

		/// <summary>
		/// Корневой файл БД УГО
		/// </summary>
		public UgoRootFileItem Root
		{
			get { return _root; }
			set { _root = value; }
		}

		internal void EditUgoCategoriesOrder()
		{
			UgoSorter.UpdateSortTable();
			// Pending changes are saved before the editor opens. On Cancel the table is reloaded
			// from that file; on OK it is saved and the change is raised only if the editor left
			// changes.
			if (UgoSorter.SortTable.HasChanges)
				UgoSorter.Save(DbOrderPath);

			using (var orderEditor = new TreeControlOrderEditorForm())
			{
				orderEditor.SetOrderTable(UgoSorter.SortTable);
				var result = orderEditor.ShowDialog();
				if (result == DialogResult.OK && UgoSorter.SortTable.HasChanges)
				{
					UgoSorter.Save(DbOrderPath);
					UgoSorter.RiseSortTableChanged();
				}
				else if (result == DialogResult.Cancel)
					UgoSorter.Load(DbOrderPath);
			}
		}

		protected string DbOrderPath
		{
			get
			{
				return Path.Combine(FileDirectory, "UgoSort.cfg");
			}
		}

		internal UgoSorter UgoSorter
		{
			get
			{
				// Created and loaded from UgoSort.cfg on first read; assigning null makes the next
				// read load it again.
				if (_ugoSorter == null)
				{
					_ugoSorter = new UgoSorter();
					_ugoSorter.Load(DbOrderPath);
				}
				return _ugoSorter;
			}
			set 
			{
				_ugoSorter = value;
			}
		}

		[NotCheckedFieldOrPropCwComponent]
		UgoSorter _ugoSorter;

		#endregion
	}


	/// <summary>
	/// Корневой файл базы УГО
	/// </summary>
	[ItemSerializable]
	public class UgoRootFileItem : ItemComposite
	{
		public override string Text
		{
			get { return "Базы УГО"; }
		}

		public override Enum Image
		{
			get { return Images.UgoDb; }
		}
	}


	[ItemSerializable]
	public class UgoFileItem : ItemComposite
	{
		public override Enum Image
		{
			get
			{
				if (IsLoaded)
					return Images.Dwg;
				else
					return Images.Remove;
			}
		}
		/// <summary>
		/// True when Text exactly matches one of the UGO file paths the CAD services report; Image
		/// uses this to choose between the Dwg and Remove icons.
		/// </summary>
		public bool IsLoaded
		{
			get
			{
				foreach (var item in ToolwareModule.AcadServices.Ugo.getUgoFiles())
				{
					if (item == this.Text) return true;
				}
				return false;
			}
		}
	}
}
