/*
 * Tree node for one data assembly, whose children are the data sources opened or created through
 * it. Its context menu always offers opening an existing source, and adds creating a new one when
 * not read-only. Both paths build an empty source with the assembly's CreateSource, then either
 * save it to a chosen file or open it, and add it to DataSources only on success. Selecting a
 * source here also records this domain as the parent DataBase's last selected domain.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Forms;
using Galmeria.Data;
using Galmeria.Platform;
using System.Windows.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using Galmeria.Studio.Utils;

namespace Galmeria.Data
{
    class DataDomain : ItemComposite, IDataDomain
    {
        private IDataAssembly _dataAssembly;
        private IDataSource _lastSelectedDataSource;

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = base.GetMenuItems(isReadOnly);
            // The add item goes in only when editable; the open item is appended after it in every
            // case.
            if (!isReadOnly)
            {
                ContextMenuCommandItem addItem = new ContextMenuCommandItem("Добавить новую базу");
                addItem.ClickDelegate = (eventArgs) =>
                {
                    AddNewDataSource();
                };
                addItem.Image = Images.Add;
                items.Add(addItem);
            }
            ContextMenuCommandItem openItem = new ContextMenuCommandItem("Открыть");
            openItem.ClickDelegate = (eventArgs) =>
            {
                OpenDataSource();
            };
            openItem.Image = Images.Open;
            items.Add(openItem);

            return items;
        }

        /// <summary>
        /// Children is therefore a DataSourceCollection, which the DataSources casts rely on.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataSourceCollection(this);
        }

        /// <summary>
        /// Display text, name and image are taken from the assembly once, at construction.
        /// </summary>
        public DataDomain(IDataAssembly dataAssembly)
        {
            _dataAssembly = dataAssembly;
            Text = dataAssembly.Text;
            Name = dataAssembly.Name;
            Image = dataAssembly.Image;
        }

        IDataSourceCollection IDataDomain.DataSources
        {
            get
            {
                // The 'as' cast yields null rather than throwing if Children is of another type.
                return Children as IDataSourceCollection;
            }
        }

        public DataSourceCollection DataSources 
        {
            get
            {
                return Children as DataSourceCollection;
            }
        }

        IDataBase IDataDomain.DataBase
        {
            get
            {
                // Null when this domain's parent is not a data base.
                return Parent as IDataBase;
            }
        }

        public DataBase DataBase
        {
            get
            {
                return Parent as DataBase;
            }
        }

        public IDataAssembly DataAssembly
        {
            get
            {
                return _dataAssembly;
            }
        }

        public void AddNewDataSource()
        {
            // If the dialog is cancelled, the method returns before saving, and the created source
            // is dropped.
            DataSource dataSource = DataAssembly.CreateSource() as DataSource;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "DataSource files (*.sdf)|*.sdf";
            dialog.Title = "Новая база";
            dialog.FileName = "Новая база.sdf";
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            // The source is written to the chosen file before it joins DataSources.
            dataSource.SaveAs(dialog.FileName);
            DataSources.Add(dataSource);
        }

        public void OpenDataSource()
        {
            DataSource dataSource = DataAssembly.CreateSource() as DataSource;
            try
            {
                dataSource.Open();
                // The source is added only when Open left a non-empty Path; otherwise it is
                // dropped without an error.
                if (!string.IsNullOrEmpty(dataSource.Path))
                {
                    DataSources.Add(dataSource);
                }
            }
            catch (Exception ex)
            {
                // Any exception from Open or Add is logged, not rethrown, and the source is not
                // kept.
                ExceptionLogger.Log(ex, "Не возможно открыть базу!");
            }
             
        }

        public IDataSource LastSelectedDataSource
        {
            get
            {
                return _lastSelectedDataSource;
            }
            set
            {
                _lastSelectedDataSource = value;
                // A non-null value also sets the parent DataBase's LastSelectedDataDomain to this
                // domain, so DataBase must be non-null then; null only clears the field.
                if(value != null)
                    DataBase.LastSelectedDataDomain = this;
            }
        }

    }
}
