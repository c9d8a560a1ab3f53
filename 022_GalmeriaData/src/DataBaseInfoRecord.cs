/*
 * Wraps one database data source as a categorized tree item whose properties appear both in a
 * property grid and as list columns. Most editable properties read from and write to the attached
 * IDataSource; when none is attached, getters fall back to a default (file name, empty string or
 * false) and setters do nothing. The file path is kept apart in DbFile, and PathProp shows it
 * relative to a directory shared by all instances through the static DbPathDir. Assigning
 * DataSource or DbCatalog calls OnCategoryChanged, because Category is read from the data source.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Drawing;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Wpf.PropertyGrid.Editors;
using System.ComponentModel;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    internal class DataBaseInfoRecord : ItemComposite
    {
        #region fields

        private string _dataBasePath;
        private IDataSource _dataSource;
        /// <summary>
        /// Shared by every record; it must be set through DbPathDir before PathProp is read on a
        /// local record, since the getter calls ToLower on it.
        /// </summary>
        private static string _dbPathDir;
        /// <summary>
        /// Defaults to true, so PathProp shows a relative path unless the record is marked
        /// non-local.
        /// </summary>
        private bool _isLocal = true; 
        #endregion

        #region constructors
        public DataBaseInfoRecord()
            : base()
        {
            IsCategorized = true;
        } 
        #endregion

        #region properties

        [PropertyOrder(2)]
        [Galmeria.Reflection.Property(Text = "Имя")]
        [ColumnInfo(Name = "DataBaseName", Text = "Имя", ColumnNumber = 1)]
        public string DbName
        {
            get
            {     
                // Without a data source the name falls back to the file-name part of DbFile.
                if (DataSource == null)
                    return Path.GetFileName(DbFile);
                
                return DataSource.Text;
            }
            set 
            {
                if (DataSource == null)
                    return;

                // Besides the data source, the item's own Text is assigned the new name.
                DataSource.Text = value;
                Text = value;
            }
        }

        [PropertyOrder(1)]
        [Galmeria.Reflection.Property(Text = "Файл", ReadOnly = true)]
        [ColumnInfo(Name = "DataBasePath", Text = "Файл", ColumnNumber = 2, ReadOnly = true)]
        public string PathProp
        {
            get
            {
                if (IsLocal)
                {
                    // Both sides are lowercased so the match ignores case; the returned directory
                    // part is therefore lowercase while the file name keeps its case.
                    string dbS = _dbPathDir.ToLower();
                    string dirName = Path.GetDirectoryName(DbFile).ToLower();

                    if (string.IsNullOrEmpty(dirName))
                        return Path.GetFileName(DbFile);

                    // Strips the shared directory from the file's directory. Example: DbPathDir
                    // C:\Db and DbFile C:\DB\Sub\a.mdb give \sub, then \sub\a.mdb after combining,
                    // and removing the leading separator yields sub\a.mdb.
                    string subDir = dirName.Replace(dbS, "");
                    subDir = Path.Combine(subDir, Path.GetFileName(DbFile));

                    // When the file sits directly in the shared directory, the replace leaves an
                    // empty string and Combine returns just the file name, so only deeper paths
                    // reach here with a leading separator.
                    if (!string.IsNullOrEmpty(subDir) &&
                        subDir[0] == Path.DirectorySeparatorChar)
                        subDir = subDir.Remove(0, 1);

                    return subDir;
                }
                else
                    return DbFile;
            }     
        }

        public string DbFile
        {
            get { return _dataBasePath; }
            set { _dataBasePath = value; }
        }

        [Galmeria.Reflection.Property(Text = "Описание", EditorType = typeof(MultilineEditor))]
        [Editor(typeof(MultilineEditor), typeof(FrameworkElement))]
        [PropertyOrder(4)]
        [ColumnInfo(Name = "DbDescription", Text = "Описание", ColumnNumber = 3)]
        public string DbDescription
        {
            get
            {
                if (DataSource == null)
                    return "";

                return DataSource.Description;
            }
            set
            {
                if (DataSource == null)
                    return;

                DataSource.Description = value;
            }
        }

        [Galmeria.Reflection.Property(Text = "Скрывать пустые таблицы?")]
        [PropertyOrder(10)]
        [ColumnInfo(Name = "DbHideEmptyTables", Text = "Скрывать пустые таблицы?", ColumnNumber = 4)]
        public bool HideEmptyTables
        {
            get
            {
                if (DataSource == null)
                    return false;

                return DataSource.HideEmptyTable;
            }
            set
            {
                if (DataSource == null)
                    return;

                DataSource.HideEmptyTable = value;
            }
        }

        [ColumnInfo(Name = "DbHideEmptyTables", Text = "Разрешить редактирование групп объектов?", ColumnNumber = 4)]
        [PropertyOrder(11)]
        [Galmeria.Reflection.Property(Text = "Разрешить редактирование групп объектов?")]
        public bool IsEnableEditMultypleObjects
        {
            get
            {
                if (DataSource == null)
                    return false;

                return DataSource.IsEnableEditMultypleObjects;
            }
            set
            {
                if (DataSource == null)
                    return;

                DataSource.IsEnableEditMultypleObjects = value;
            }
        }


        [PropertyOrder(3)]
        [Galmeria.Reflection.Property(Text = "Каталог базы")]
        [ColumnInfo(Name = "DbCatalog", Text = "Каталог базы", ColumnNumber = 5)]
        public string DbCatalog
        {
            get
            {
                if (DataSource == null)
                    return "";

               return DataSource.Category;
            }

            set 
            {
                if (DataSource == null)
                    return;

                DataSource.Category = value;
                // Category returns this value, so the change is signalled through
                // OnCategoryChanged.
                OnCategoryChanged();
            }
        }

        public bool IsLocal
        {
            get { return _isLocal; }
            set { _isLocal = value; }
        }

        public IDataSource DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                // Category depends on the data source, so replacing it raises OnCategoryChanged,
                // including when set to null, which makes Category empty.
                OnCategoryChanged();
            }
        }

        public static string DbPathDir
        {
            set { _dbPathDir = value; }
        } 

        #endregion

        #region overrides

        public override string Text
        {
            // The tree label is the same value as DbName, including its file-name fallback.
            get { return DbName; }
        }

        public override Enum Image
        {
            get { return Images.dbN; }
        } 

        public override string Category
        {
            get { return DbCatalog; }
        }

      
        #endregion
    }
}
