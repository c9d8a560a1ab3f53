/*
 * Opens databases and registers each opened data source with DataBase, both as a data source and
 * in ExternalSources. DataBase and DbAssembly must be set first; both opening methods throw when
 * DbAssembly is null. OpenGlobalDataBase reloads the settings, clears the external sources,
 * converts listed .mdb files to .sdf, then opens the listed files that exist. OpenDataBase opens
 * one record added later and returns null on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Forms;

namespace Galmeria.Data
{
  public class ScsGlbDbLoader : CwComponent
  {
    [NotCheckedFieldOrPropCwComponent] private IDataBase _dataBase;
    [NotCheckedFieldOrPropCwComponent] private Assembly _dbAssembly;

    public IDataBase DataBase
    {
      get { return _dataBase; }
      set { _dataBase = value; }
    }

    public Assembly DbAssembly
    {
      get { return _dbAssembly; }
      set { _dbAssembly = value; }
    }

    /// <summary>
    /// Открывает указанные в конфигурации базы данных, если они существуют иначе создаётся новая
    /// </summary>
    public void OpenGlobalDataBase()
    {
      if (DbAssembly == null)
        throw new Exception("Открытие баз данных: Не установлена сборка базы");

      DbModule.DbSetting.Load();
      DataBase.ExternalSources.Clear();

      // Runs before the loop so converted records already carry their new .sdf paths when they are
      // opened.
      ConvertToSdf(DbModule.DbSetting.DbComposite.DbList);

      for (var i = 0; i < DbModule.DbSetting.DbComposite.DbList.Count; i++)
      {
        var dbRec = DbModule.DbSetting.DbComposite.DbList[i];
        if (!File.Exists(dbRec.DbFile))
          continue;
        // When DataGridObjects.IsFv is false, the loop stops at index 2, so only list entries 0
        // and 1 can be opened. Missing files still count toward that index.
        if (!DataGridObjects.IsFv && i > 1)
          return;
        
        var dataSource = DataBase.DataModel.CreateDataSource(DbAssembly);

        dataSource?.Open(dbRec.DbFile, true);

        dbRec.DataSource = dataSource;
        DataBase.AddDataSource(dataSource);
        DataBase.ExternalSources.Add(dataSource);
      }
    }

    /// <summary>
    /// Collects the records whose .mdb file exists and converts them in one batch. The returned
    /// names are assigned back by position, and only when there is one name per input; for example,
    /// two .mdb records and two returned names replace both DbFile values in order. The settings
    /// are saved only if at least one record was converted.
    /// </summary>
    private void ConvertToSdf(System.Collections.Generic.IEnumerable<DataBaseInfoRecord> dbList)
    {
      // существующие базы формата *.mdb
      var recordsToConvert = new System.Collections.Generic.List<DataBaseInfoRecord>();
      foreach (var rec in dbList)
        if ((Path.GetExtension(rec.DbFile).ToLower() == ".mdb") && File.Exists(rec.DbFile))
          recordsToConvert.Add(rec);

      var filesToConvert = new List<string>();
      foreach (var rec in recordsToConvert)
        filesToConvert.Add(rec.DbFile);

      var fileNames = DataBaseConverter.ConvertMdbToSdf(filesToConvert.ToArray());
      if (fileNames.Length != recordsToConvert.Count)
        return;

      for (var i = 0; i < fileNames.Length; i++)
        recordsToConvert[i].DbFile = fileNames[i];

      if (recordsToConvert.Count != 0)
        DbModule.DbSetting.Save(DbModule.DbSetting.DbComposite.DbList);
    }

    /// <summary>
    /// Returns null when DataGridObjects.IsFv is false or when the file fails to open, the latter
    /// after a message. An .mdb path is converted first and the record's DbFile is rewritten to the
    /// result. An empty source Text falls back to the record's DbName.
    /// </summary>
    internal IDataSource OpenDataBase(DataBaseInfoRecord dbInfo)
    {
      if (!DataGridObjects.IsFv)
        return null;

      if (DbAssembly == null)
        throw new Exception("Открытие баз данных: Не установлена сборка базы");

      IDataSource dataSourse = DataBase.DataModel.CreateDataSource(DbAssembly);
      if (dataSourse != null)
      {
        // *.mdb => *.sdf
        if (Path.GetExtension(dbInfo.DbFile).ToLower() == ".mdb")
          dbInfo.DbFile = DataBaseConverter.ConvertMdbToSdf(dbInfo.DbFile);

        dataSourse.Open(dbInfo.DbFile, true);

        if (!dataSourse.IsOpened)
        {
          GalvaRio.Utils.MessageBox.Show("Не удалось открыть базу данных. Возможно файл поврежден", "Ошибка открытия БД",
            Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Error);
          return null;
        }
      }
      if (string.IsNullOrEmpty(dataSourse.Text))
        dataSourse.Text = dbInfo.DbName;

      dbInfo.DataSource = dataSourse;
      DataBase.AddDataSource(dataSourse);
      DataBase.ExternalSources.Add(dataSourse);

      return dataSourse;
    }
  }
}
