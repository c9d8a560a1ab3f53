/*
 * Wraps one data source as a project database document. CreateNew or Open obtains an IDataSource
 * from the add-in's database registry, and InstallDataSource stores it, sets its display options
 * and subscribes to its table collection and to each table's change event, so edits route to
 * OnChanged. Save writes the held source to a new path and renames it after that file, and Dispose
 * closes it if it is open. Static helpers copy a database file and, for non-default databases, the
 * image folder that sits beside it and shares its file name without extension. NewDbName is static
 * state shared by all documents, and CreateNew reads it as the path to open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using System.IO;
using Galmeria.Reflection;
using static GalvaRio.Utils;

namespace Galmeria.Data
{
    /// <summary>
    /// Документ системы БД
    /// </summary>
    public abstract class DataBaseDocument : IDisposable
    {
        private IDataSource _DataSource;
        /// <summary>
        /// Empty until assigned; CreateNew passes whatever value is current to Open, so it must be
        /// set before a creator runs.
        /// </summary>
        private static string _newDbName = "";
        #region DescriptiveItem Members
        /// <summary>
        /// Наименование базы данных
        /// </summary>
        public static string NewDbName
        {
            get { return _newDbName; }
            set { _newDbName = value; }
        }
        /// <summary>
        /// Compared with each data domain's assembly name in CreateNew and handed to the data model
        /// in Open to choose the kind of data source.
        /// </summary>
        protected abstract System.Reflection.Assembly DataBaseAssembly { get; }

        /// <summary>
        /// Example: copying C:\a\shop.db to D:\b\new.db with isDefaultDb false overwrites any
        /// existing new.db and then copies images from C:\a\shop into D:\b\new.
        /// </summary>
        public static void CopyDataBase(string sourcePath, string destinationPath, bool isDefaultDb)
        {
            if (string.IsNullOrEmpty(sourcePath) || string.IsNullOrEmpty(destinationPath))
            {
                return;
            }
            if (!Directory.Exists(destinationPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            }

            File.Copy(sourcePath, destinationPath, true);

            if (!isDefaultDb)
            {
                CopyImages(sourcePath, destinationPath);
            }
        }

        /// <summary>
        /// The image folder comes from the database path: the same directory plus the file name
        /// with its extension stripped. The destination folder is created only when the source
        /// folder exists and holds at least one matching image.
        /// </summary>
        private static void CopyImages(string sourcePath, string destinationPath)
        {
            var sourceRootPath = Path.GetDirectoryName(sourcePath);
            var sourceImagesName = Path.GetFileNameWithoutExtension(sourcePath);

            var sourceImagesPath = Path.Combine(sourceRootPath, sourceImagesName);

            if (!Directory.Exists(sourceImagesPath))
            {
                //Нечего копировать
                return;
            }

            var sourceFileInfos = GetFolderImages(sourceImagesPath);

            if (sourceFileInfos.Count == 0)
            {
                return;
            }

            var destinationRootPath = Path.GetDirectoryName(destinationPath);
            var destinationImagesName = Path.GetFileNameWithoutExtension(destinationPath);
            var destinationImagesPath = Path.Combine(destinationRootPath, destinationImagesName);
            Directory.CreateDirectory(destinationImagesPath);

            foreach (FileInfo sourceFileInfo in sourceFileInfos)
            {
                // A file of the same name already in the destination folder is overwritten.
                sourceFileInfo.CopyTo(Path.Combine(destinationImagesPath, sourceFileInfo.Name), true);
            }
        }

        /// <summary>
        /// Search patterns for DirectoryInfo.GetFiles, which searches only the folder itself and
        /// not its subfolders.
        /// </summary>
        private static readonly string[] ImageExtensions = new[] { "*.jpg", "*.png", "*.bmp", "*.gif" };

        /// <summary>
        /// Files are grouped by extension, in the order of ImageExtensions.
        /// </summary>
        private static List<FileInfo> GetFolderImages(string imageDir)
        {
            var dirInfo = new DirectoryInfo(imageDir);
            var list = new List<FileInfo>();

            foreach (string ext in ImageExtensions)
            {
                list.AddRange(dirInfo.GetFiles(ext));
            }


            return list;
        }
        #endregion
        public IDataSource DataSource
        {
            get { return _DataSource; }
        }
        #region Base Methods
        /// <summary>
        /// Создать новый БД.
        /// </summary>
        public virtual void CreateNew()
        {
            IDataSource dataSource;
            // Only the first domain whose data assembly name equals DataBaseAssembly's full name
            // is used; if none matches, nothing is opened and DataSource stays unset.
            foreach (IDataDomain dataDomain in AddIn.DataBase.DataDomains)
            {
                if (dataDomain.DataAssembly.AssemblyName == DataBaseAssembly.FullName)
                {
                    dataSource = dataDomain.DataAssembly.CreateSource();
                    // The source is registered before it is opened at NewDbName, whereas Open(url)
                    // opens a new source first and registers it afterwards.
                    AddIn.DataBase.AddDataSource(dataSource);
                    dataSource.Open(NewDbName, false, true);

                    InstallDataSource(dataSource);

                    return;
                }
            }
        }
        
        /// <summary>
        ///  Открыть БД.
        /// </summary>
        /// <param name="url">Адрес БД.</param>
        public void Open(string url)
        {
            // A source already registered for this file is reused, so opening the same path twice
            // shares one IDataSource; only a newly created source is opened, titled and
            // registered.
            IDataSource dataSource = AddIn.DataBase.FindSourceByFileName(url);
            if (dataSource == null)
            {
                dataSource = AddIn.DataModel.CreateDataSource(DataBaseAssembly);
                dataSource.Open(url, false, true);
                dataSource.Text = "БД Проекта";

                AddIn.DataBase.AddDataSource(dataSource);
            }

            // The name is set from the file name in both branches; for example, C:\db\shop.gdb
            // becomes shop.
            dataSource.Name = Path.GetFileNameWithoutExtension(url);
            InstallDataSource(dataSource);
        }

        /// <summary>
        /// Сохранить БД.
        /// </summary>
        /// <param name="url">Адрес БД.</param>
        public void Save(string url)
        {
            // Requires an earlier CreateNew or Open. The same source object is kept, and only its
            // name follows the new file.
            _DataSource.SaveAs(url);
            _DataSource.Name = Path.GetFileNameWithoutExtension(url);
        }

        /// <summary>
        /// Преобразует объект в строку.
        /// </summary>
        public override string ToString()
        {
            return "";
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Произвести действия, приводящие к отметке документа как измененного.
        /// </summary>
        protected void OnChanged()
        {

        }
        #endregion

        /// <summary>
        /// Sets the display text again, so it replaces the text assigned in Open.
        /// </summary>
        private void InstallDataSource(IDataSource dataSource)
        {
            _DataSource = dataSource;
            _DataSource.IsEnableEditMultypleObjects = false;
            _DataSource.HideEmptyTable = false;
            _DataSource.Text = "БД проекта";
            InstallDataSet();
        }
        private void InstallDataSet()
        {
            foreach (IDataTypedSource table in _DataSource.DataTypedSources)
            {
                InstallDataTable(table);
            }
            // Subscribed after the existing tables are hooked, so tables added later are hooked by
            // the handler rather than by the loop.
            _DataSource.DataTypedSources.CollectionChanged += new EventHandler<ItemCollectionChangeEventArgs>(DataTypedSources_CollectionChanged);
        }
        private void DataTypedSources_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            // Only additions get a per-table subscription, but any collection change, including a
            // removal, still counts as a document change.
            if (e.Action == ItemCollectionChangeAction.Add)
            {
                InstallDataTable(e.Element as IDataTypedSource);
            }
            OnChanged();
        }
        private void InstallDataTable(IDataTypedSource table)
        {
            table.DataTableChanged += new EventHandler(table_DataTableChanged);
        }
        private void table_DataTableChanged(object sender, EventArgs e)
        {
            OnChanged();
        }
        #region IDisposable Members
        public void Dispose()
        {
            // The source is closed only while it is still open; the registry entry added by
            // CreateNew or Open is left in place.
            if (_DataSource.IsOpened)
            {
                _DataSource.Close();
            }
        }
        #endregion
    }
}
