/*
 * A categorized tree node that groups database info records under a databases title. Its child
 * collection is created typed to DataBaseInfoRecord, which is why DbList can cast Children to that
 * collection. Add, Clear and DeleteRecord forward to Children, and DbFolder shows the database
 * manager's root folder as a read-only property.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Settings;
using Galmeria.Studio.Tree;
using static GalvaRio.Utils;
using System.Windows.Forms;

namespace Galmeria.Studio.DataBase
{
    /// <summary>
    /// Контейнер для списка баз данных
    /// </summary>
	class DbComposite : ItemComposite
    {
        public DbComposite()
        {
            Text = "Базы данных";
            IsCategorized = true;
            Image = Images.dbsN;
        }

        [Galmeria.Reflection.PropertyAttribute(Text = "Корневой каталог баз данных", ReadOnly = true)]
        public string DbFolder
        {
            get
            {
                return DbModule.DataBaseManagerSrv.DbFolder;
            }
        }

        /// <summary>
        /// Fixes the children's element type, which DbList depends on; without it, the as-cast in
        /// DbList would give null.
        /// </summary>
        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new ItemCollection<DataBaseInfoRecord>(this);
        }




        #region methods

        public void Add(DataBaseInfoRecord newInfo)
        {
            Children.Add(newInfo);
        }

        public void Clear()
        {
            Children.Clear();
        }

        public void DeleteRecord(DataBaseInfoRecord record)
        {
            Children.Remove(record);
        }

        internal IItemCollection<DataBaseInfoRecord> DbList
        {
            get
            {
                return Children as IItemCollection<DataBaseInfoRecord>;
            }
        }
        #endregion
    }
}
