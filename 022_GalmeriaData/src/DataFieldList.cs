/*
 * Stores a list-valued relation in a separate collection table whose rows pair an owner id (key1)
 * with a related object id (key2), plus an index column when the list is ordered. GetValue and
 * BaseSetValue route the generic item API to GetData and SetData, which read and rewrite only that
 * owner's rows. Copy gives the clone this field's IsOrdered setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    /// <summary>
    /// Коллекция объектов с упорядочиванием и без, унаследованная от Обектного поля со ссылкой
    /// на другую таблицу данных
    /// </summary>
    internal class DataFieldList : DataFieldRelation, IDataFieldList, IItemPropertyCollection
    {
        public DataFieldList()
        {
            // New list fields show the folder image in the tree.
            Image = Galmeria.Platform.Images.Folder;
        }		
		/// <summary>
		/// Получить список связанных объектов 
		/// </summary>
		/// <param name="owner"></param>
		/// <returns></returns>
		public override IList<IDataObject> GetData(IDataObject owner)
        {
            List<IDataObject> result = new List<IDataObject>();
            // Filter expression for DataTable.Select: every row whose key1 equals the owner's id
            // belongs to this owner's list.
            var query = string.Format("key1 = {0}", owner.Id);
            //Выборка данных из отдельной таблицы данных
            var dataTable = (owner.DataSource as DataSource).GetCollectionTable(this);
            var rows = dataTable.Select(query);

            foreach (var row in rows)
            {
                // Each row adds every object of the related type whose Id matches key2. The result
                // therefore follows row order, and a duplicated row yields a duplicated entry; the
                // cost grows as rows times objects.
                foreach (var obj in
                    owner.DataSource.GetDataTypedSource(RelationType).DataObjects)
                {
                    if (obj.Id == (int) row["key2"])
                        result.Add(obj);
                }
            }
            if (IsOrdered)
            {
                // The comparer looks up each object's index by scanning the same rows, and an
                // object without a matching row keeps 0. Example: rows (key2 7, index 1) and (key2
                // 4, index 0) give 1 - 0 = 1 > 0, so object 4 sorts before object 7.
                result.Sort((o1, o2) =>
                                {
                                    var i1 = 0;
                                    var i2 = 0;
                                    foreach (var row in rows)
                                    {
                                        if ((int) row["key2"] == o1.Id)
                                        {
                                            i1 = (int) row["index"];
                                        }
                                        if ((int) row["key2"] == o2.Id)
                                        {
                                            i2 = (int) row["index"];
                                        }
                                    }
                                    return i1 - i2;
                                });
            }
            return result;
        }
        /// <summary>
        /// Сохранить список связанных объектов
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="value"></param>
        public override void SetData(IDataObject owner, IList<IDataObject> value)
        {
            var dataTable = (owner.DataSource as DataSource).GetCollectionTable(this);
            // All existing rows of this owner are deleted first, so the new list replaces the old
            // one instead of merging with it.
            var rows = dataTable.Select(string.Format("key1 = {0}", owner.Id));
            foreach (var row in rows)
            {
                row.Delete();
            }

            // index counts every item, so positions follow the order of value; it is written only
            // when IsOrdered is set.
            int index = 0;
            foreach (var obj in value)
            {
                var row = dataTable.NewRow();
                row["key1"] = owner.Id;
                row["key2"] = obj.Id;
                dataTable.Rows.Add(row);
                if (IsOrdered)
                {
                    row["index"] = index;
                }
                index++;
            }
        }
        protected override void BaseSetValue(IItemObject owner, object value)
        {
            SetData(owner as IDataObject, value as IList<IDataObject>);
        }
        public override object GetValue(IItemObject owner)
        {
            return GetData(owner as IDataObject);
        }
        /// <summary>
        /// There is no standalone instance: the value of this field comes from the collection table
        /// through GetData.
        /// </summary>
        public override object CreateInstance()
        {
            return null;
        }
        public override object Editor
        {
            get { return new DataCollectionEditor(); }
        }
        private bool _isOrdered;

        public bool IsOrdered
        {
            get { return _isOrdered; }
            set
            {
                _isOrdered = value;
            }
        }
        public IItemType ReferenceType
        {
            get
            {
                return RelationType;
            }
        }

        protected override IItem CreateItem()
        {
            return new DataFieldList();
        }
        public override IItem Copy()
        {
            // The base copy is cast back to DataFieldList and then given this field's IsOrdered.
            var field = base.Copy() as DataFieldList;
            field.IsOrdered = IsOrdered;
            return field;
        }


    }
}
