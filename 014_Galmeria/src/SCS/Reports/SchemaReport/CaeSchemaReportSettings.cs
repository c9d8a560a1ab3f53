/*
 * Keeps named schema configurations of type T under one root item and stores them in a file with
 * ItemSerializer. LoadData must run first, because it sets the file path that GetDimension and
 * AddDefaultDimension use. GetDimension reloads the file, lets the user pick a configuration in a
 * dialog, saves, and remembers the chosen name. Whenever the root is new or empty, a default
 * configuration named "По умолчанию" is added.
 */
using System;
using System.IO;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using GalvaRio.UI;
using static GalvaRio.Utils;

namespace Galmeria.SCS.Reports.SchemaReport
{
	public class CaeSchemaReportSettings<T> : CwComponent, ISchemaReportSettings, IAppProjectService
		where T : SchemaConfigItem, new()
	{

		public T GetDimension()
		{
			// Reading from the file on every call makes the dialog start from the saved state, not
			// from earlier in-memory edits.
			LoadFromFile();
			using (SchemaDimensionsSelectForm form = new SchemaDimensionsSelectForm())
			{
				form.SetData(this, _lastSelected);
				form.ShowDialog();

				// The save comes before the result check, so configurations added in the dialog
				// are kept even when it is cancelled.
				SaveData(_filePath);

				if (form.DialogResult != System.Windows.Forms.DialogResult.OK)
					return null;

				// The remembered name is handed to the next dialog through SetData.
				_lastSelected = form.ViewerControl.SelectedConfig.ConfName;

				// Returns null if the selected configuration is not of type T.
				return form.ViewerControl.SelectedConfig as T;
			}
		}

		[NotCheckedFieldOrPropCwComponent]
		private string _lastSelected = string.Empty;

		private void LoadFromFile()
		{
			try
			{
				ItemSerializer serializer = new ItemSerializer();
				// A file whose content is not a CaeSchemaRootItem also gives null here and is
				// replaced by a fresh root.
				_root = serializer.Load(_filePath) as CaeSchemaRootItem;
				if (_root == null)
				{
					_root = new CaeSchemaRootItem();
					AddDefaultDimension();
				}

				// Also covers a file that loads but holds no configurations. After the default was
				// added at 206, the count is 1, so this does not add a second one.
				if (_root.Children.Count == 0)
				{
					AddDefaultDimension();
				}
			}
			catch (Exception ex)
			{
				// On a load error the default is built only in memory and is not saved here.
				_root = new CaeSchemaRootItem();
				T newSettings = new T();
				newSettings.SetDefault();
				newSettings.ConfName = "По умолчанию";
				_root.Children.Add(newSettings);
				string mess = string.Format("Невозможно открыть файл: {0}", _filePath);
				ExceptionLogger.Log(ex, mess);
			}
		}


		#region Implementation of ISchemaReportSettings

		CaeSchemaRootItem ISchemaReportSettings.RootItem
		{
			get { return _root; }
		}

		private void AddDefaultDimension()
		{
			T newSettings = new T();
			newSettings.SetDefault();
			newSettings.ConfName = "По умолчанию";

			_root.Children.Add(newSettings);
			// Saves at once to the stored path.
			SaveData(_filePath);
		}

		SchemaConfigItem ISchemaReportSettings.CreateNewConfiguration()
		{
			string nameCreatedWP;
			using (NameQueryForm nameQueryForm = new NameQueryForm())
			{
				nameQueryForm.SetTitle("Имя конфигурации");
				nameQueryForm.SetTitleOfGroupBox("Введите имя новой конфигурации");
				nameQueryForm.ShowDialog();

				if (nameQueryForm.DialogResult != System.Windows.Forms.DialogResult.OK)
				{
					return null;
				}

				nameCreatedWP = nameQueryForm.NameOfWP;
			}

			if (string.IsNullOrEmpty(nameCreatedWP))
				return null;

			// CheckName compares names ignoring case, so "Main" and "main" collide and the user
			// sees an error.
			if (!CheckName(nameCreatedWP))
				return null;

			T newItem = new T();
			newItem.SetDefault();
			newItem.ConfName = nameCreatedWP;
			// The new item is only added in memory. It reaches the file through the save in
			// GetDimension.
			_root.Children.Add(newItem);
			return newItem;
		}

		public void Remove(SchemaConfigItem item)
		{
		}

		private bool CheckName(string name)
		{
			foreach (SchemaConfigItem configItem in _root.GetChildren<SchemaConfigItem>())
			{
				if (configItem.ConfName.Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					GalvaRio.Utils.MessageBox.Show(string.Format("Конфигурация с именем '{0}' уже существует", name), "Ошибка имени конфигурации", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Error);
					return false;
				}
			}

			return true;
		}

		public void LoadData(string fullPath)
		{
			_root = new CaeSchemaRootItem();
			_filePath = fullPath;
			// An existing file replaces the empty root just created. Otherwise a default is added
			// and saved.
			if (File.Exists(fullPath))
			{
				LoadFromFile();
				return;
			}

			AddDefaultDimension();

			SaveData(fullPath);
		}

		public void SaveData(string fullPath)
		{
			try
			{
				ItemSerializer serializer = new ItemSerializer();
				serializer.Save(fullPath, _root);
			}
			catch (Exception ex)
			{
				string mess = string.Format("Невозможно сохранить файл: {0}", fullPath);
				ExceptionLogger.Log(ex, mess);
			}
		}

		public void CreateDefaultConfiguration(string fullPath)
		{
			_root = new CaeSchemaRootItem();

			AddDefaultDimension();
		}


		#endregion


		[NotCheckedFieldOrPropCwComponent]
		private CaeSchemaRootItem _root;

		[NotCheckedFieldOrPropCwComponent]
		private string _filePath;
	}
}
