/*
 * Keeps the list of database records in DbModule.DbSetting.DbComposite and lets the user manage
 * it. Through it the user can open an existing .mdb or .sdf file (optionally copying it into the
 * database folder), create a new database from a template file, exclude records, edit a database
 * in a modal window and change the database order. The database folder _dbFolder comes from a
 * one-row XML file in _settingFolder, so LoadDbDirDestanation must run first: SaveDbDirDestanation
 * does nothing while _settingFolder is empty, and opening or creating a database returns early
 * when _dbFolder does not exist. New records are registered only after DbModule.GlbDbLoader has
 * opened them. Removal detaches and closes the data source before deleting the record.
 * ShowDataBaseManager shows the manager form modally and saves the record list once it closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Windows.Interop;
using Galmeria.Platform.ModuleBase;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Utils;
using static GalvaRio.Utils;
using Galmeria.Data.Forms.WPF;
using Galmeria.ModuleBase;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Microsoft.VisualBasic.FileIO;
using SearchOption = Microsoft.VisualBasic.FileIO.SearchOption;

namespace Galmeria.Data
{
  public class DataBaseManager : CwComponent
  {
    /// <summary>
    /// Путь к папке настроек
    /// </summary>
    [NotCheckedFieldOrPropCwComponent] private string _settingFolder = "";
    /// <summary>
    /// Путь к папке с базами данных
    /// </summary>
    [NotCheckedFieldOrPropCwComponent]private string _dbFolder = "";
    /// <summary>
    /// File name of the template database, relative to _dbFolder, that CreateNewDb copies; it can
    /// only be set through the write-only DbNewFile property.
    /// </summary>
    [NotCheckedFieldOrPropCwComponent]private string _dbNewFile;

    /// <summary>
    /// Together with _mode, copied onto the forms opened by ShowDataBaseManager and PrivateEditDb.
    /// </summary>
    [NotCheckedFieldOrPropCwComponent] private bool _showInTaskBar;
    [NotCheckedFieldOrPropCwComponent] private FormModeEnum _mode;
    /// <summary>
    /// Created and loaded from DbOrderPath on first read of the DbSorter property.
    /// </summary>
    [NotCheckedFieldOrPropCwComponent] private DbSorter _dbSorter;

    /// <summary>
    /// Lets the user pick a file. A file outside the database folder can be copied into it, giving
    /// a local record, or used in place, giving isLocal false. The path then passes the duplicate
    /// check, is opened and registered, and the new record is selected in the form.
    /// </summary>
    internal void OpendataBase(DataBaseManagerForm dataBaseManagerForm)
    {
      if (!Directory.Exists(_dbFolder))
        return;
      var openFileDialog = new OpenFileDialog();
      openFileDialog.InitialDirectory = _dbFolder;
      openFileDialog.Filter = @"Файлы баз данных (*.mdb;*.sdf)|*.mdb;*.sdf";
      if (openFileDialog.ShowDialog() != DialogResult.OK) return;
      var selectedPathAndFileName = openFileDialog.FileName;
      if (!File.Exists(selectedPathAndFileName)) return;

      // Both paths are lower-cased so the Contains test below ignores case.
      var selectedFilePath = Path.GetDirectoryName(selectedPathAndFileName).ToLower();
      var dbFolderPath = _dbFolder.ToLower();
      var isLocal = true;
      var selectedDbWasAlreadyUsed = Path.GetDirectoryName(selectedPathAndFileName);

      // With _dbFolder "C:\Db", a file in "C:\Db" or in a subfolder such as "C:\Db\Sub" gets no
      // copy prompt and stays local, while one in "D:\Other" triggers the prompt.
      if (!selectedFilePath.Contains(dbFolderPath) || selectedFilePath == dbFolderPath)
        if (!selectedDbWasAlreadyUsed.Equals(Path.GetFullPath(_dbFolder), StringComparison.OrdinalIgnoreCase))
        {
          var str = @"Скопировать указанную базу в локальную папку 'Data'?";
          if (GalvaRio.Utils.MessageBox.Show(str, "Добавление базы", BvMessageBoxButton.YesNo, BvMessageBoxImage.Question) == BvDialogResult.Yes)
          {
            var newCopiedDbFile = Path.Combine(_dbFolder, Path.GetFileName(selectedPathAndFileName));
            var overwrite = false;
            // An existing file of the same name is replaced only after a second confirmation;
            // answering No abandons the whole open, not just the copy.
            if (File.Exists(newCopiedDbFile))
            {
              str = @"Файл " + Path.GetFileName(newCopiedDbFile) +
                    @" уже содержится в папке баз данных. Хотите заменить его на новый?";
              if (GalvaRio.Utils.MessageBox.Show(str, "Перезаписать существующий файл", BvMessageBoxButton.YesNo, BvMessageBoxImage.Information) == BvDialogResult.No)
                return;
              overwrite = true;
            }
            CopyDataBase(selectedPathAndFileName, newCopiedDbFile, overwrite);
            // From here the record points at the copy, not at the file the user picked.
            selectedPathAndFileName = newCopiedDbFile;
          }
          else
            isLocal = false;
        }
      if (!CheckFileName(selectedPathAndFileName))
        return;
      var newRecord = AddNewRecord(selectedPathAndFileName, isLocal);
      dataBaseManagerForm.SelectObject(newRecord);
    }

    /// <summary>
    /// Copies the file, then looks next to the source for a directory whose name equals the file's
    /// base name. If one exists, it is copied into _dbFolder under the new file's base name, e.g.
    /// "D:\x\Plant.sdf" with "D:\x\Plant\" gives "&lt;dbFolder&gt;\Plant\". Exceptions are logged,
    /// not rethrown, so callers carry on either way.
    /// </summary>
    private void CopyDataBase(string fullNamePath, string newFileName, bool overwrite = false)
    {
      try
      {
        // Before replacing the file, any record already pointing at the destination is closed and
        // deleted from the list.
        if (overwrite)
          CloseAndRemoveDatabase(newFileName);
        File.Copy(fullNamePath, newFileName, overwrite);
        var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fullNamePath);
        var di = new DirectoryInfo(Path.GetDirectoryName(fullNamePath));
        // The file's base name is used as the search pattern; only the first match is copied.
        var matchingDirs = di.GetDirectories(fileNameWithoutExtension);
        if (matchingDirs.Length == 0) return;
        FileSystem.CopyDirectory(matchingDirs[0].FullName, Path.Combine(_dbFolder, Path.GetFileNameWithoutExtension(newFileName)), overwrite);
      }
      catch (Exception e)
      {
        ExceptionLogger.Log(e, @"Невозможно копировать базу данных ");
      }
    }

    /// <summary>
    /// Removes only the first record whose DbFile equals the path by exact, case-sensitive string
    /// comparison.
    /// </summary>
    private static void CloseAndRemoveDatabase(string destinationPath)
    {
      foreach (DataBaseInfoRecord record in DbModule.DbSetting.DbComposite.Children)
        if (record.DbFile == destinationPath)
        {
          RemoveDataBaseInfoRecord(record);
          break;
        }
    }

    /// <summary>
    /// A record with a data source is detached from the global database's external sources and
    /// closed before it is deleted; a record without one is only deleted.
    /// </summary>
    private static void RemoveDataBaseInfoRecord(DataBaseInfoRecord record)
    {
      if (record.DataSource != null)
      {
        DbModule.GlbDbLoader.DataBase.ExternalSources.Remove(record.DataSource);
        record.DataSource.Close();
        DbModule.GlbDbLoader.DataBase.ExternalSources.Remove(record.DataSource);
      }
      DbModule.DbSetting.DbComposite.DeleteRecord(record);
    }

    /// <summary>
    /// Compares full paths with trailing backslashes trimmed and case ignored, so "C:\Db\a.sdf" and
    /// "c:\db\A.SDF" count as the same file; a match shows an error and returns false.
    /// </summary>
    private bool CheckFileName(string fileName)
    {
      foreach (DataBaseInfoRecord dataInfoRec in DbModule.DbSetting.DbComposite.Children)
      {
        var recordPath = Path.GetFullPath(dataInfoRec.DbFile).TrimEnd('\\');
        if (string.Compare(recordPath, Path.GetFullPath(fileName).TrimEnd('\\'), StringComparison.InvariantCultureIgnoreCase) == 0)
        {
          var strErr = "Файл базы данных " + Path.GetFileName(fileName) + @" уже используеться";
          GalvaRio.Utils.MessageBox.Show(strErr, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
          return false;
        }
      }
      return true;
    }
    public string DbNewFile
    {
      set { _dbNewFile = value; }
    }
    
    /// <summary>
    /// Takes a name from the dialog and adds ".sdf" when it has no extension, so "Plant" becomes
    /// "Plant.sdf". It refuses names already in the folder and copies the template _dbNewFile under
    /// the new name. It then registers a local record with an empty description and DbName taken
    /// from the name without extension ("Plant").
    /// </summary>
    internal void CreateNewDb(DataBaseManagerForm parent)
    {
      string fileName;
      using (var f = new NewFileDialog())
      {
        if (f.ShowDialog(parent) == DialogResult.Cancel)
          return;
        fileName = f.FileName;                 
      }
      if (String.IsNullOrEmpty(Path.GetExtension(fileName)))
        fileName += ".sdf";//В vs1300 новое расширение для mdb
      if (!Directory.Exists(_dbFolder)) return;
      var newFile = Path.Combine(_dbFolder, fileName);
      if (File.Exists(newFile))
      {
        var str = @"Файл " + Path.GetFileName(newFile) + @" уже содержится в папке баз данных";
        GalvaRio.Utils.MessageBox.Show(str, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
        return;
      }
      var defFile = Path.Combine(_dbFolder, _dbNewFile);
      if (!File.Exists(defFile))
      {
        const string str = @"Нет базы по умолчанию";
        GalvaRio.Utils.MessageBox.Show(str, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
        return;
      }
      CopyDataBase(Path.Combine(_dbFolder, defFile),Path.Combine(_dbFolder,newFile));
      var newRecord = AddNewRecord(newFile, true);
      // When the loader cannot open the copy, no record is added and nothing is selected, but the
      // copied file remains in the folder.
      if (newRecord == null)
        return;
      newRecord.DbDescription = string.Empty;
      newRecord.DbName = Path.GetFileNameWithoutExtension(fileName);
      parent.SelectObject(newRecord);
    }

    /// <summary>
    /// The record joins DbComposite only when the loader returns an open data source. The loader
    /// may rewrite DbFile, for example when it converts an .mdb to .sdf, so the stored path can
    /// differ from fileName.
    /// </summary>
    private DataBaseInfoRecord AddNewRecord(string fileName, bool isLocal)
    {
      var newRecord = new DataBaseInfoRecord { DbFile = fileName };
      var dataSourse = DbModule.GlbDbLoader.OpenDataBase(newRecord);
      if (dataSourse == null)
        return null;
      newRecord.DataSource = dataSourse;
      newRecord.IsLocal = isLocal;
      DbModule.DbSetting.DbComposite.Add(newRecord);
      return newRecord;
    }

    public void ShowDataBaseManager()
    {
      using (var form = new DataBaseManagerForm(this))
      {
        form.ShowInTaskbar = this.ShowInTaskBar;
        form.FormMode = this.Mode;
        form.SetData(DbModule.DbSetting.DbComposite);
        form.ShowDialog();          
      }

      // Runs however the form was closed, so every change made in the form is saved.
      SaveSettingsToFile();
    }

    private void SaveSettingsToFile()
    {
      DbModule.DbSetting.Save(DbModule.DbSetting.DbComposite.DbList);
    }

    /// <summary>
    /// Objects that are not DataBaseInfoRecord are ignored, and nothing is removed without a Yes
    /// answer.
    /// </summary>
    public void DeleteRecord(object selectedRecord)
    {
      if (!(selectedRecord is DataBaseInfoRecord))
        return;
      var str = @"Исключить указанную базу?";
      if (GalvaRio.Utils.MessageBox.Show(str, "Подтверждение исключения", BvMessageBoxButton.YesNo, BvMessageBoxImage.Question) != BvDialogResult.Yes)
        return;
      RemoveDataBaseInfoRecord(selectedRecord as DataBaseInfoRecord);
    }

    /// <summary>
    /// Makes the record's data source the active source for its DataAssembly, then shows a
    /// DataBaseWindow modally for it. The finally block restores the previous active source even if
    /// the window throws.
    /// </summary>
    private void PrivateEditDb(object selectedRecord, DataBaseManagerForm dataBaseManagerForm)
    {
      var record = selectedRecord as DataBaseInfoRecord;
      if (record == null)
        return;

      var saveSource = record.DataSource;
      if (saveSource == null)
      {
        string strErr = @"Редактирование базы " + record.DbName + @" невозможно. Возможно отсутствует файл базы данных";
        GalvaRio.Utils.MessageBox.Show(strErr, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
        return;
      }

      var oldDataSource = AddIn.GetActiveSource(saveSource.DataAssembly);
      try
      {
        AddIn.SetActiveSource(saveSource);
        if (saveSource == null)
          return;
        var dbForm = new DataBaseWindow();
        // The WinForms handle becomes the owner of the WPF window, keeping it above the manager
        // form.
        new WindowInteropHelper(dbForm).Owner = dataBaseManagerForm.Handle;
        dbForm.AddRoot(saveSource);
        dbForm.ShowInTaskbar = this.ShowInTaskBar;
        dataBaseManagerForm.FormMode = this.Mode;
        dbForm.ShowDialog();
        dbForm = null;
      }
      catch (Exception e)
      {
        ExceptionLogger.Log(e,"Невозможно редактировать базу данных, возможно файл базы данных не существует");
      }
      finally
      {
        AddIn.SetActiveSource(oldDataSource, saveSource.DataAssembly);
      }
    }

    internal void EditDb(object selectedRecord, DataBaseManagerForm dataBaseManagerForm)
    {
      // Calls DiagnosticsService.CollectGc both before and after the edit window.
      Galmeria.Utils.DiagnosticsService.CollectGc();
      PrivateEditDb(selectedRecord, dataBaseManagerForm);
      Galmeria.Utils.DiagnosticsService.CollectGc();
    }

    public bool ShowInTaskBar
    {
      get { return _showInTaskBar; }
      set
      {
        _showInTaskBar = value; 
      }
    }

    public FormModeEnum Mode
    {
      get { return _mode; }
      set
      {
        _mode = value;
      }
    }

    #region Путь к базам данных
    /// <summary>
    /// Путь к папке с базами данных
    /// </summary>
    public string DbFolder
    {
      get { return _dbFolder; }
    }
    
    /// <summary>
    /// Изменяет путь к базам данных
    /// и сохраняет его в файле настроек
    /// </summary>
    internal void ChangeDbDirectory()
    {
      // The chosen folder is accepted only if it contains DbConfig.cfg and that file's full path
      // is at most 170 characters.
      var dialogFolder = new FolderBrowserDialog();

      if (!string.IsNullOrEmpty(_dbFolder) && Directory.Exists(_dbFolder))
      {
        dialogFolder.SelectedPath = _dbFolder;
      }

      if (dialogFolder.ShowDialog() != DialogResult.OK)
        return;

      var pathToSave = dialogFolder.SelectedPath;

      var dbConfigPath = string.Empty;
      try
      {

        dbConfigPath = Path.Combine(pathToSave, "DbConfig.cfg");

        // For example, a 160-character folder plus "\DbConfig.cfg" exceeds the limit and is
        // rejected with a warning.
        if (dbConfigPath.Length > 170)
          throw new PathTooLongException();
      }
      catch (PathTooLongException)
      {
        var str = string.Format("Слишком длинный путь до расположения базы данных\n\n{0}\n\nРазместите базы данных ближе к корню диска.", dbConfigPath);
        GalvaRio.Utils.MessageBox.Show(str, "Ошибка установки каталога", BvMessageBoxButton.OK, BvMessageBoxImage.Warning);
        return;
      }

      if (!File.Exists(dbConfigPath))
      {
        var str = string.Format("Не найден файл '{0}' в папке '{1}'.\n Настройки не  изменены.", "DbConfig.cfg", pathToSave);
        GalvaRio.Utils.MessageBox.Show(str, "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
        return;
      }

      // The folder is saved first and then reloaded, which updates _dbFolder and
      // DataBaseInfoRecord.DbPathDir. OpenGlobalDataBase then reopens the databases listed in the
      // settings.
      SaveDbDirDestanation(pathToSave);
      LoadDbDirDestanationFromSeetingFile();

      DbModule.GlbDbLoader.OpenGlobalDataBase();

    }
    /// <summary>
    /// Entry point that fixes the settings folder; it must run before anything that relies on
    /// _dbFolder.
    /// </summary>
    public void LoadDbDirDestanation(string settingsFolder)
    {
      _settingFolder = settingsFolder;
      LoadDbDirDestanationFromSeetingFile();
    }

    /// <summary>
    /// Загрузка пути к базам данных из файла
    /// </summary>
    private void LoadDbDirDestanationFromSeetingFile()
    {
      // Defaults to the settings folder, which stays in place when the file is missing, empty or
      // has a blank path.
      _dbFolder = _settingFolder;
      var fileName = Path.Combine(_settingFolder, DbDirDestSettingFile);
      if (File.Exists(fileName))
        try
        {
          // TableFile reads the file as rows of DirDestClass; only the first row is used.
          var openFile = TableFile.Open(typeof(DirDestClass), fileName);
          if (openFile.Count == 0)
            return;
          if (string.IsNullOrEmpty((openFile[0] as DirDestClass).DirDest))
            return;
          var fileDirDest = (openFile[0] as DirDestClass).DirDest;

          // load DbFolder
          if (!string.IsNullOrEmpty(fileDirDest) && !Directory.Exists(fileDirDest))
          {
            var str = string.Format(@"Директория баз данных '{0}' не существует. Установлена директория баз данных по умолчанию.", fileDirDest);
            GalvaRio.Utils.MessageBox.Show(str, "Ошибка загрузки баз данных", BvMessageBoxButton.OK, BvMessageBoxImage.Information);
            // A folder that no longer exists falls back to the settings folder, and that fallback
            // is written back to the file.
            SaveDbDirDestanation(_dbFolder);
            return;
          }

          var fileConfig = Path.Combine(fileDirDest, "DbConfig.cfg");

          // The folder is taken even when DbConfig.cfg is missing from it. The file is then
          // overwritten with that same folder, and DbPathDir is set to it.
          _dbFolder = fileDirDest;
          if (!string.IsNullOrEmpty(fileDirDest) && !File.Exists(fileConfig))
          {
            var str = string.Format(@"Файл конфигурации баз данных '{0}' не найден. Установлен файл конфигурации баз данных по умолчанию.", fileConfig);
            GalvaRio.Utils.MessageBox.Show(str, "Ошибка загрузки баз данных", BvMessageBoxButton.OK, BvMessageBoxImage.Information);
            SaveDbDirDestanation(_dbFolder);
            return;
          }
        }
        catch
        {
        }
        finally
        {
          // Early returns inside the try pass through here, and the line after the if covers a
          // missing settings file, so DbPathDir always ends up equal to _dbFolder.
          DataBaseInfoRecord.DbPathDir = _dbFolder;
        }

      DataBaseInfoRecord.DbPathDir = _dbFolder;
    }

    /// <summary>
    /// Сохранение свойства DbPathDir в файл *.xml
    /// </summary>
    public void SaveDbDirDestanation(string pathToSave)
    {
      // Nothing is written while the settings folder is unknown; write errors are swallowed.
      if (string.IsNullOrEmpty(_settingFolder))
        return;
      var fileName = Path.Combine(_settingFolder, DbDirDestSettingFile);
      try
      {
        var list = new List<DirDestClass>();
        var dirDest = new DirDestClass { DirDest = pathToSave };
        list.Add(dirDest);
        TableFile.Save(typeof(DirDestClass), list, fileName);
      }
      catch
      {
      }
    }

    #endregion

    private string DbDirDestSettingFile
    {
      get { return "DbDirDestanation.xml"; }
    }

    /// <summary>
    /// Row type for TableFile with a single column named "DirDest".
    /// </summary>
    private class DirDestClass
    {
      private string _dirDest = "";

      [ColumnInfo(Name = "DirDest")]
      public string DirDest
      {
        get { return _dirDest; }
        set { _dirDest = value; }
      }
    }

    /// <summary>
    /// Изменить очередность баз данных
    /// </summary>
    public void EditDbOrder()
    {
      // Refreshes the sort table and saves any pending changes before the editor opens. OK with
      // changes saves the table and raises the change notification. Cancel reloads the table from
      // the file, discarding what was edited.
      DbSorter.UpdateSortTable();

      if (DbSorter.SortTable.HasChanges)
      {
        DbSorter.Save(DbOrderPath);
      }

      using (var form = new TreeControlOrderEditorForm())
      {
        form.SetOrderTable(DbSorter.SortTable);

        var dialogRes = form.ShowDialog();
        if (dialogRes == DialogResult.OK && DbSorter.SortTable.HasChanges)
        {
          DbSorter.Save(DbOrderPath);
          DbSorter.RiseSortTableChanged();
        }

        if (dialogRes == DialogResult.Cancel)
        {
          DbSorter.Load(DbOrderPath);
        }
      }
    }

    /// <summary>
    /// Built from the folder of DbModule.DataBaseManagerSrv rather than from this instance's field.
    /// </summary>
    protected string DbOrderPath
    {
      get
      {
        return Path.Combine(DbModule.DataBaseManagerSrv.DbFolder, "DbSort.cfg");
      }
    }

    /// <summary>
    /// The first read creates the sorter and loads it from DbOrderPath; the setter can replace it.
    /// </summary>
    internal DbSorter DbSorter
    {
      get
      {
        if (_dbSorter == null)
        {
          _dbSorter = new DbSorter();
          _dbSorter.Load(DbOrderPath);
        }

        return _dbSorter;
      }

      set
      {
        _dbSorter = value;
      }
    }


  }
}
