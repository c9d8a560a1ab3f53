/*
 * Wraps one database row of a given DataType as a tree item and copies data both ways between that
 * row and a plain runtime object. SaveObject copies the object's properties into the row's fields,
 * and LoadObject fills an object from those fields. For parent, child and list references, both
 * methods find or create the matching DataObject in the related DataTypedSource and recurse into
 * it. The _saved and _loaded flags are true only while a pass handles references, which stops
 * recursion from circling back to an object already being processed. The context menus, Excel
 * export, property-grid image lookup and single-column SQL access with a lazy cache are built on
 * the same row and parent collection. The nested CustomDataRow attaches itself to its DataObject
 * when constructed, and that is how a DataObject gets its row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galmeria.Design;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using System.Drawing;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Galmeria.Data
{
    /// <summary>
    /// Базовый класс для объектов из базы данных.
    /// </summary>
    internal class DataObject : Item, IDataObject, IExportable, IPropertyGridImageProvider, IItemVisibility
    {
        bool _isNew; //признак того, что объект еще не записан в базу данных

        /// <summary>
        /// Логическое признак, что объект новый (или уже есть в базе).
        /// </summary>
        public bool IsNew
        {
            get { return _isNew; }
            set { _isNew = value; }
        }

        /// <summary>
        /// Возвращает возможные команды контекстного меню.
        /// </summary>
        /// <param name="isReadOnly">Признак блокированного проекта.</param>
        /// <param name="currentCategory">текущая категория</param>
        /// <returns>Возвращает коллекцию команд.</returns>
        public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, String currentCategory)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();

            // Every command below needs the containing collection, so an object outside a
            // DataTypedSource gets an empty list rather than null.
            if (DataTypedSource == null)
                return items;

            // A table listed in AddIn.ReadOnlyTables is locked even when the project is not, and
            // OR-ing keeps a true value passed in. For example, with isReadOnly false and the
            // table listed, the flag becomes true: clone and delete are left out, but export is
            // still offered.
            isReadOnly |= AddIn.ReadOnlyTables.Contains(DataTypedSource.Name);

            if (!isReadOnly)
            {
                ContextMenuCommandItem cloneAllItem = new ContextMenuCommandItem("Добавить копии");
                cloneAllItem.ToolTip = "Добавить копии для всех объектов в категории";
                // The command works on eventArgs.Items, the whole selection passed in at click
                // time, not on this object.
                cloneAllItem.ClickDelegate += delegate(MenuItemClickEventArgs eventArgs)
                {
                    // The progress maximum is the full selection count, but only items that are
                    // IDataObject advance it, one step each.
                    ProgressShower progress = new ProgressShower("Копирование", eventArgs.Items.Count);
                    // The collection's BeginUpdate/EndUpdate pair encloses the whole progress run,
                    // so the clones are added as one batch.
                    DataTypedSource.DataObjects.BeginUpdate();
                    progress.Start(delegate(IProgressState state)
                    {
                        // Project updates stay off while the clones are created and are switched
                        // back on after the last one.
                        DataSource.IsUpdatable = false;
                        // ToList takes a snapshot of the selection before any clone is added.
                        eventArgs.Items.OfType<IDataObject>().ToList().ForEach(dataObject =>
                        {
                            state.ProgressText = dataObject.Text;
                            DataTypedSource.CloneDataObject(dataObject);
                            state.ProgressValue += 1;
                        });
                        DataSource.IsUpdatable = true;
                    });
                    DataTypedSource.DataObjects.EndUpdate();
                };
                cloneAllItem.Image = Images.Copy;
                items.Add(cloneAllItem);
            }

            // Добавляем экспорт в excel
            ContextMenuCommandItem excelItem = new ContextMenuCommandItem("Экпортировать в MS Excel");
            // Export is offered whether or not the table is read-only, and it passes every
            // selected data object to the collection's export.
            excelItem.ClickDelegate += delegate(MenuItemClickEventArgs eventArgs) { DataTypedSource.ExportToExcel(eventArgs.Items.OfType<IDataObject>().ToList()); };
            excelItem.Image = Images.OfficeExcel;
            items.Add(excelItem);

            if (!isReadOnly)
            {
                ContextMenuCommandItem deleteAllMenu = new ContextMenuCommandItem("Удалить все");
                deleteAllMenu.ClickDelegate +=
                    delegate(MenuItemClickEventArgs eventArgs)
                        {
                            // The collection asks for confirmation before removing the whole
                            // selection.
                            DataTypedSource.RemoveDataObjectsWithConfirmation(eventArgs.Items.OfType<IDataObject>().ToList());
                        };
                deleteAllMenu.Image = Images.DeleteGroup;
                items.Add(deleteAllMenu);
            }

            // Commands defined by the data type are appended after a separator. They are offered
            // even for read-only tables.
            if (DataType.ContextMenu != null)
            {
                // Разделитель
                items.Add(new ContextMenuCommandItem() { CommandType = ContextMenuCommandItemType.Separator });
                List<DataTypeContextMenuItem> dataTypeItems = DataType.ContextMenu.GetItems();
                // Since C# 5 the foreach variable is fresh on each pass, so each closure below
                // calls its own dataTypeItem.
                foreach (DataTypeContextMenuItem dataTypeItem in dataTypeItems)
                {
                    ContextMenuCommandItem commandItem = new ContextMenuCommandItem(dataTypeItem.Text, dataTypeItem.Image);
                    commandItem.ClickDelegate +=
                        delegate(MenuItemClickEventArgs eventArgs)
                        {
                            // Updates are switched off while the type command runs. Any exception
                            // from the command is swallowed by the inner catch, and the finally
                            // switches updates back on in every case.
                            DataSource.IsUpdatable = false;
                            try
                            {
                                try
                                {
                                    dataTypeItem.Click(eventArgs.Items.OfType<IDataObject>().ToList());
                                }
                                catch { }
                            }
                            finally
                            {
                                DataSource.IsUpdatable = true;
                            }
                        };
                    items.Add(commandItem);
                }
            }

            return items;
        }
        
        /// <summary>
        /// Возвращает возможные команды контекстного меню.
        /// </summary>
        /// <param name="isReadOnly">Признак блокированного проекта.</param>
        /// <returns>Возвращает коллекцию команд.</returns>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // Starts from the item commands of the base class and appends the commands for this
            // single object.
            List<ContextMenuCommandItem> items = base.GetMenuItems(isReadOnly);

            // Same read-only rule as the multi-item overload: a table listed in
            // AddIn.ReadOnlyTables hides clone and delete.
            isReadOnly |= AddIn.ReadOnlyTables.Contains(DataTypedSource.Name);
            if (!isReadOnly)
            {
                ContextMenuCommandItem cloneMenu = new ContextMenuCommandItem("Добавить копию");
                cloneMenu.ClickDelegate +=
                    delegate(MenuItemClickEventArgs eventArgs)
                        {
                            // Clones this object in its collection. If the click came from a tree,
                            // the new copy becomes the selected item.
                            IDataObject newDataObject = DataTypedSource.CloneDataObject(this);
                            if (eventArgs.TreeControl != null)
                                eventArgs.TreeControl.SelectedItem = newDataObject;
                        };
                cloneMenu.Image = Images.Copy;
                items.Add(cloneMenu);
            }

            // Unlike the multi-item menu, single-object export is offered only when an Excel
            // generator is configured.
            if (AddIn.ExcelGenerator != null)
            {
                ContextMenuCommandItem expToExcelMenu = new ContextMenuCommandItem("Экспортировать в MS Excel");
                expToExcelMenu.ClickDelegate += eventArgs => ExportToExcel();
                expToExcelMenu.Image = Images.OfficeExcel;
                items.Add(expToExcelMenu);
            }

            if (!isReadOnly)
            {
                ContextMenuCommandItem deleteMenu = new ContextMenuCommandItem("Удалить объект");
                // Delete goes through the collection's confirmation, not a direct removal.
                deleteMenu.ClickDelegate += eventArgs => Delete();
                deleteMenu.Image = Images.Delete;
                items.Add(deleteMenu);
            }

            if (DataType.ContextMenu != null)
            {
                // Разделитель
                items.Add(new ContextMenuCommandItem() { CommandType = ContextMenuCommandItemType.Separator });
                List<DataTypeContextMenuItem> dataTypeItems = DataType.ContextMenu.GetItems();
                foreach (DataTypeContextMenuItem dataTypeItem in dataTypeItems)
                {
                    ContextMenuCommandItem commandItem = new ContextMenuCommandItem(dataTypeItem.Text, dataTypeItem.Image);
                    commandItem.ClickDelegate +=
                        delegate(MenuItemClickEventArgs items2)
                        {
                            try
                            {
                                // The type command receives a list holding only this object, and
                                // any exception it throws is swallowed.
                                dataTypeItem.Click(new List<IDataObject> { this });
                            }
                            catch { }
                            // Changes are accepted after the command whether it completed or
                            // threw.
                            DataTypedSource.AcceptChanges();
                        };
                    items.Add(commandItem);
                }
            }

            return items;
        }

        /// <summary>
        /// Dictionary for lazyload requests.
        /// </summary>
        private readonly Dictionary<string, object> _lazyVals = new Dictionary<string, object>();

        /// <summary>
        /// Инициализации нового объекта - только для внутреннего использования.
        /// </summary>
        protected DataObject(DataType dataType)
        {
            // The type must be stored before UpdateText, because the main-field lookup reads
            // DataType.
            _dataType = dataType;
            Image = Images.DataObject;
            // At construction _dataRow is still null, so this call leaves the text unchanged. The
            // real text appears once SetDataRow attaches a row.
            UpdateText();
        }

        /// <summary>
        /// Признак видимости элемента
        /// </summary>
        public bool Visible
        {
            get
            {
                // A type without a prefilter makes every object visible. Otherwise the type's
                // filter decides from the mapped runtime Object.
                if (_dataType.PreFilter == null) 
                    return true;

                return DataType.PreFilter.DataTypeFilter(Object);
            }
            // Assignments are ignored; visibility is always derived from the prefilter.
            set { }
        }

        DataRow _dataRow;

        /// <summary>
        /// Ссылка на строку таблицы позиций.
        /// </summary>
        public DataRow DataRow
        {
            get { return _dataRow; }
        }

        /// <summary>
        /// Удаление объекта из коллекции. При наличии интерфейса <see cref="IBeforeDeleteEvent"/>, 
        /// будет вызван соответствующий метод.
        /// </summary>
        public void Delete()
        {
            // Removal, including the confirmation prompt, is handled entirely by the containing
            // collection.
            DataTypedSource.RemoveDataObjectWithConfirmation(this);
        }

        /// <summary>
        /// Обновление отображаемого текста объекта.
        /// </summary>
        public void UpdateText()
        {
            // Without a row, or when the type has no main field, the current text is kept. A null
            // main-field value becomes an empty string.
            if (_dataRow != null)
            {
                IDataFieldPrimitive mainField = ReflectionHelper.GetMainField(DataType);
                if (mainField == null)
                    return;

                object value = mainField.GetValue(this);

                string strVal = value != null ? value.ToString() : string.Empty;

                // Assigns only when the text actually differs.
                if (base.Text != strVal)
                    base.Text = strVal;
            }
        }

        /// <summary>
        /// Установка/получения текстового представления объекта в дереве структуры данных.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // With a row attached, the new text is first written into the main field. If the
                // type has no main field, the method returns and the displayed text does not
                // change either.
                if (_dataRow != null)
                {
                    IDataFieldPrimitive mainField = ReflectionHelper.GetMainField(DataType);
                    if (mainField == null)
                        return;

                    mainField.SetValue(this, value);
                }

                // Without a row, only the displayed text changes, and UpdateText will overwrite it
                // once a row is attached.
                base.Text = value;
            }
        }

        private void SetDataRow(DataRow dataRow)
        {
            // Attaching the same row twice is a no-op. A different row replaces the old one, and
            // the text is recomputed from it.
            if (_dataRow == dataRow)
                return;

            _dataRow = dataRow;
            UpdateText();
        }

        /// <summary>
        /// Код продукции из базы данных.
        /// </summary>
        public int ProductCode
        {
            get
            {
                int productCode = 0;
                // The value is read from column CwPCode. With no row or a DBNull value the result
                // is 0. Otherwise the stored value is parsed from its string form, so 42 gives 42,
                // and text that is not an integer throws FormatException.
                if (_dataRow != null && _dataRow["CwPCode"] != DBNull.Value)
                {
                    productCode = Convert.ToInt32(_dataRow["CwPCode"].ToString());
                }
                return productCode;
            }
            set
            {
                // Without a row the assignment is dropped.
                if (_dataRow != null)
                {
                    _dataRow["CwPCode"] = value;
                }
            }
        }

        /// <summary>
        /// Порядковый номер элемента в категории, если его нет - то Id.
        /// </summary>
        public int OrderNumber
        {
            get
            {
                int orderNum = 0;
                if (_dataRow != null)
                {
                    object ordNumVal = _dataRow["OrderNumber"];
                    if (ordNumVal != DBNull.Value)
                    {
                        // A stored OrderNumber of 0 counts the same as a missing one and falls
                        // through to the fallback below.
                        orderNum = Convert.ToInt32(ordNumVal);
                    }
                }
                
                if (orderNum == 0)
                {
                    if (DataTypedSource != null)
                    {
                        // The fallback is the 1-based position in the collection. For example,
                        // with OrderNumber DBNull and the object at index 2, the result is 3. An
                        // object absent from its collection gets IndexOf -1, so the result is 0.
                        int index = DataTypedSource.DataObjects.IndexOf(this);
                        orderNum = index + 1;
                    }
                    else
                    {
                        // Outside any collection, the database Id is used instead, which is 0 when
                        // no row is attached.
                        orderNum = Id;
                    }
                }
                
                return orderNum;
            }
            set 
            {
                if (_dataRow != null)
                {
                    _dataRow["OrderNumber"] = value;
                }
            }
        }

        /// <summary>
        /// Команда обновить элемент в дереве.
        /// </summary>
        public void Refresh()
        {
            // The tree is refreshed by raising a change notification for the name IsFiltered.
            InvokePropertyChanged("IsFiltered");
        }

        #region IDataObject members

        IDataTypedSource IDataObject.DataTypedSource
        {
            // Null when the parent is not a typed collection.
            get { return Parent as IDataTypedSource; }
        }

        /// <summary>
        /// Ссылка на коллекцию, которая содержит объект.
        /// </summary>
        public DataTypedSource DataTypedSource
        {
            get { return Parent as DataTypedSource; }
        }

        IDataSource IDataSourceProvider.DataSource
        {
            // Reaches the data source through the parent collection. If the object is not in a
            // DataTypedSource, this throws NullReferenceException.
            get { return DataTypedSource.DataSource; }
        }

        /// <summary>
        /// Ссылка на источник данных объекта.
        /// </summary>
        public DataSource DataSource
        {
            get { return DataTypedSource.DataSource; }
        }

        IDataType IExportable.DataType
        {
            get { return _dataType; }
        }

        DataType _dataType;

        /// <summary>
        /// Тип объекта.
        /// </summary>
        public DataType DataType
        {
            get { return _dataType; }
        }

        /// <summary>
        /// Id объекта из базы данных.
        /// </summary>
        public int Id
        {
            get 
            {
                // The value is read from column id through its string form. Id 0 stands for an
                // object that has no row yet.
                if (_dataRow != null)
                    return Convert.ToInt32(_dataRow["id"].ToString());

                return 0;
            }
        }

        /// <summary>
        /// Запись объекта в базу данных.
        /// </summary>
        /// <param name="objectToSave">Записываемый объект.</param>
        public void SaveObject(Object objectToSave)
        {
            // Saving null does nothing.
            if (objectToSave == null)
                return;

            // Only the call that switched updates off switches them back on. Nested SaveObject
            // calls for related objects find updates already off and leave restoring them to the
            // outermost call.
            bool updateStopped = false;
            if (DataSource.IsUpdatable)
            {
                DataSource.IsUpdatable = false;
                updateStopped = true;
            }

            try
            {
                try
                {
                    // An object whose type does not match this DataType is ignored. The finally
                    // block still restores updates.
                    if (!DataType.IsTypeAssignableFrom(objectToSave.GetType()))
                    {
                        return;
                    }

                    // загрузка примитивных полей
                    foreach (DataFieldPrimitive field in DataType.DataFieldsPrimitive)
                    {
                        // Read-only and lazy-loaded primitive fields are never written from the
                        // object. Lazy fields are written through SetLazyValue instead.
                        if (field.IsReadOnly || field.IsLazyLoad)
                            continue;

                        object propValue = field.GetPropertyValue(objectToSave);
                        field.SetValue(this, propValue);
                    }

                    foreach (DataFieldFileReference field in DataType.DataFieldsFileReference)
                    {
                        object propValue = field.GetPropertyValue(objectToSave);
                        field.SetValue(this, propValue);
                    }

                    // The object is marked as in progress before references are followed, so a
                    // related object that points back here sees IsSaved and is not saved again.
                    // For example, in a cycle A→B→A, saving A saves B, and B's link back to A
                    // stops at A.
                    _saved = true;

                    foreach (DataFieldParent dataField in DataType.DataFieldsParent)
                    {
                        // Virtual parents are not stored, so they are skipped.
                        if (dataField.IsVirtualParent) continue;
                        object propValue = dataField.GetPropertyValue(objectToSave);
                        if (propValue == null)
                        {
                            // A null reference clears the stored parent.
                            dataField.SetParentData(this, null);
                        }
                        else
                        {
                            DataObject usedDataObject = null;
                            DataTypedSource dataTypedSource = DataSource.GetDataTypedSource(dataField.RelationType) as DataTypedSource;

                            foreach (DataObject dObj in dataTypedSource.DataObjects)
                            {
                                // Related objects are matched by comparing each data object's
                                // Object with the property value. With both statically typed as
                                // object, this is reference equality, not Equals.
                                if (dObj.Object == propValue)
                                {
                                    usedDataObject = dObj;
                                    break;
                                }
                            }

                            if (usedDataObject == null)
                            {
                                // When the referenced object is in no data object, the first
                                // object of the related collection is used instead, and the source
                                // object's property is rewritten to point at it. For example, with
                                // the collection holding X and Y, the parent becomes X. With an
                                // empty collection, a new data object is added and filled from the
                                // original value.
                                if (dataTypedSource.DataObjects.Count > 0)
                                {
                                    usedDataObject = dataTypedSource.DataObjects[0] as DataObject;
                                    dataField.SetPropertyValue(objectToSave, usedDataObject.Object);
                                    propValue = usedDataObject.Object;
                                }
                                else
                                {
                                    usedDataObject = dataTypedSource.AddNewDataObject();
                                }
                            }

                            // A related object already in the middle of its own save is linked
                            // without being saved again. Any other object, matched or new, is
                            // saved from the value again here.
                            if (!usedDataObject.IsSaved)
                            {
                                usedDataObject.SaveObject(propValue);
                            }

                            dataField.SetParentData(this, usedDataObject);
                        }
                    }

                    foreach (DataFieldChild dataField in DataType.DataFieldsChildren)
                    {
                        if (dataField.IsVirtualChildren) continue;
                        // A null or non-list property leaves the stored children untouched. Each
                        // element is matched, or added as a new data object, then saved and
                        // collected in order.
                        IList items = dataField.GetPropertyValue(objectToSave) as IList;
                        if (items != null)
                        {
                            List<IDataObject> dataObjects = new List<IDataObject>();
                            DataTypedSource dataTypedSource = DataSource.GetDataTypedSource(dataField.RelationType) as DataTypedSource;

                            foreach (object item in items)
                            {
                                DataObject usedDataObject = null;

                                foreach (DataObject dObj in dataTypedSource.DataObjects)
                                {
                                    if (dObj.Object == item)
                                    {
                                        usedDataObject = dObj;
                                        break;
                                    }
                                }

                                if (usedDataObject == null)
                                {
                                    usedDataObject = dataTypedSource.AddNewDataObject();
                                }

                                if (!usedDataObject.IsSaved)
                                {
                                    usedDataObject.SaveObject(item);
                                }

                                dataObjects.Add(usedDataObject);
                            }
                            dataField.SetData(this, dataObjects);
                        }
                    }

                    // List fields follow the same find-or-add-and-save steps as children, but they
                    // have no virtual flag to skip.
                    foreach (DataFieldList dataField in DataType.DataFieldsList)
                    {
                        IList items = dataField.GetPropertyValue(objectToSave) as IList;

                        if (items != null)
                        {
                            List<IDataObject> dataObjects = new List<IDataObject>();
                            DataTypedSource dataTypedSource = DataSource.GetDataTypedSource(dataField.RelationType) as DataTypedSource;

                            foreach (object item in items)
                            {
                                DataObject usedDataObject = null;

                                foreach (DataObject dObj in dataTypedSource.DataObjects)
                                {
                                    if (dObj.Object == item)
                                    {
                                        usedDataObject = dObj;
                                        break;
                                    }
                                }

                                if (usedDataObject == null)
                                {
                                    usedDataObject = dataTypedSource.AddNewDataObject();
                                }

                                if (!usedDataObject.IsSaved)
                                {
                                    usedDataObject.SaveObject(item);
                                }

                                dataObjects.Add(usedDataObject);
                            }
                            dataField.SetData(this, dataObjects);
                        }
                    }
                    
                    // The flag is reset, so after the call IsSaved is true only for objects still
                    // in the middle of a save.
                    _saved = false;
                }
                catch
                {
                    // On failure the flag is reset too, so a later save is not blocked, and the
                    // exception is rethrown unchanged.
                    _saved = false;
                    throw;
                }
            }
            finally
            {
                if (updateStopped)
                    DataSource.IsUpdatable = true;
            }
        }
        /// <summary>
        /// Свойство, указывающее на сериализованность объекта в кеш.
        /// </summary>
        bool _saved;

        /// <summary>
        /// True only during the reference phase of SaveObject, between the primitive fields and the
        /// end of the call.
        /// </summary>
        public bool IsSaved
        {
            get { return _saved; }
        }

        /// <summary>
        /// Свойство, указывающее на загруженность объекта из кеша.
        /// </summary>
        bool _loaded;

        /// <summary>
        /// True only during the reference phase of LoadObject.
        /// </summary>
        public bool IsLoaded
        {
            get { return _loaded; }
        }

        public T LoadObject<T>(bool isNewInstance) where T : class
        {
            // The result is either a fresh instance loaded from the database or the existing
            // Object. The cast gives null when either is not a T.
            if (isNewInstance)
                return LoadValue(true) as T;
            
            return Object as T;
        }

        /// <summary>
        /// Загрузка объекта 
        /// </summary>
        /// <param name="isNewInstance">Нужно ли создавать новый экземпляр данных.</param>
        /// <returns>Возвращает созданный объект.</returns>
        public object LoadValue(bool isNewInstance)
        {
            if (isNewInstance)
            {
                // A new instance of the type is filled in non-cache mode, so related objects are
                // also built as fresh instances.
                Object objectToLoad = DataType.CreateInstance();
                LoadObject(objectToLoad, false);
                return objectToLoad;
            }

            return Object;
        }
        /// <summary>
        /// Возвращает фактическое значение свойства выбранного объекта.
        /// </summary>
        /// <param name="fieldName">Имя свойства данных.</param>
        /// <returns>Значение свойства выбранного объекта.</returns>
        public object GetFieldValue(string fieldName)
        {
            // Looks up the field by name in the type's DataFields and reads its value for this
            // object.
            return DataType.DataFields[fieldName].GetValue(this);
        }

        public virtual void LoadObject(Object objectToLoad, bool isDbCash)
        {
            
            // While loading, an IDbObject is flagged as being serialized from the database. The
            // finally block clears the flag on every exit.
            IDbObject dbObject = objectToLoad as IDbObject;

            // Флаг о том, что процесс сериализации находится в процессе;
            if (dbObject != null)
                dbObject.IsDbSerialization = true;


            try
            {
                // A DbKitItem receives the data source before any field is set.
                if (objectToLoad is DbKitItem)
                    (objectToLoad as DbKitItem).DataSource = DataSource; 

                // The null check follows the DbKitItem test, which is simply false for null, so
                // the exception leaves no flag set.
                if (objectToLoad == null)
                    throw new ArgumentNullException("objectToLoad");

                IDbIdProvider dbProvider = objectToLoad as IDbIdProvider;
                if (dbProvider != null)
                {
                    // The database Id is handed over before the type check, so it is set even when
                    // the object's type does not match.
                    dbProvider.DbId = Id;
                }

                if (!DataType.IsTypeAssignableFrom(objectToLoad.GetType()))
                    return;

                // Lazy-load properties are bound to this data object before the fields are copied.
                InitLazyLoadProperties(objectToLoad);

                // загрузка примитивных полей
                foreach (DataFieldPrimitive field in DataType.DataFieldsPrimitive)
                {
                    // Lazy and read-only primitive fields are not copied into the object.
                    if (field.IsLazyLoad || field.IsReadOnly)
                        continue;

                    SetPrimitiveFields(objectToLoad, field);
                }

                foreach (DataFieldFileReference field in DataType.DataFieldsFileReference)
                {
                    SetPrimitiveFields(objectToLoad, field);
                }

                // Marks this object as loading, so related objects that refer back here do not
                // load it again in non-cache mode.
                _loaded = true;

                foreach (DataFieldParent dataField in DataType.DataFieldsParent)
                {
                    if (dataField.IsVirtualParent) continue;
                    IDataObject dataObject = dataField.GetParentData(this);
                    if (dataObject == null)
                    {
                        // A missing parent leaves the object's property as it was.
                        continue;
                    }

                    // загрузка брать из кеша стоит только если пришел флаг и 
                    // если объект не загружен (предотвращение цикла).

                    if (isDbCash)
                    {
                        // In cache mode the property gets the parent's shared Object itself rather
                        // than a copy.
                        dataField.SetPropertyValue(objectToLoad, dataObject.Object);
                    }
                    else
                    {
                        // ищем был ли старый объект ранее или создаем новый, если нет
                        Object valueObject = dataField.GetPropertyValue(objectToLoad);
                        if (valueObject == null)
                        {
                            valueObject = dataField.CreateInstance();
                            dataField.SetPropertyValue(objectToLoad, valueObject);
                        }

                        // загружаем объект, если существует и если еще это не произошло
                        if (valueObject != null && !(dataObject as DataObject).IsLoaded)
                        {
                            dataObject.LoadObject(valueObject, false);
                        }
                    }
                }

                LoadChildren(objectToLoad, isDbCash);

                LoadList(objectToLoad, isDbCash);

                foreach(DataFieldList dataField in DataType.DataFieldsList)
                {
                    IList items = dataField.GetPropertyValue(objectToLoad) as IList;
                    // Unlike LoadChildren, list properties must already hold a list. Items are
                    // cleared before refilling.
                    items.Clear();
                    IList<IDataObject> dataObjects = dataField.GetData(this);
                    // Refills each list field again after LoadList, one entry per related data
                    // object. In non-cache mode each entry is a newly created and loaded instance.
                    foreach (DataObject dataObject in dataObjects)
                    {
                        if (isDbCash)
                        {
                            items.Add(dataObject.Object);
                        }
                        else
                        {
                            Object item = dataObject.DataType.CreateInstance();
                            dataObject.LoadObject(item, false);
                            items.Add(item);
                        }
                    }
                }

                // The flag is reset, so IsLoaded is true only while a load is in progress.
                _loaded = false;
            }
            finally 
            {
                // Снимем флаг сериализации из БД
                if (dbObject != null)
                    dbObject.IsDbSerialization = false;
            }            
        }

        private void InitLazyLoadProperties(object objectToLoad)
        {
            Type type = objectToLoad.GetType();
            // Only public static properties of the runtime type are scanned.
            PropertyInfo[] pis = type.GetProperties(BindingFlags.Static | BindingFlags.Public);

            foreach (PropertyInfo pi in pis)
            {
                // Each static property whose value is an IDbLazyLoadProperty is bound to the pair
                // of the loaded object and this data object. Other static properties are ignored.
                IDbLazyLoadProperty lazyLoad = pi.GetValue(null, null) as IDbLazyLoadProperty;

                if (lazyLoad != null)
                    lazyLoad.SetDataObject(objectToLoad, this);
            }
        }

        internal void LoadChildren(object objectToLoad, bool isDbCash)
        {
            foreach (DataFieldChild dataField in DataType.DataFieldsChildren)
            {
                if (dataField.IsVirtualChildren) continue;
                // A null children list is created through the field and assigned before it is
                // filled.
                IList items = dataField.GetPropertyValue(objectToLoad) as IList;

                if (items == null)
                {
                    items = dataField.CreateInstance() as IList;
                    dataField.SetPropertyValue(objectToLoad, items);
                }

                items.Clear();

                IList<IDataObject> dataObjects = dataField.GetData(this);

                // Each related data object contributes one entry, in the order the field returns
                // them.
                foreach (DataObject dataObject in dataObjects)
                {
                    // умолчательный вызов, который должен обеспечить
                    // рекурсивное вычисление кеша данных
                    if (isDbCash)
                    {
                        items.Add(dataObject.Object);
                    }
                    else
                    {
                        // In non-cache mode a fresh instance is always added. If the related
                        // object is already loading, the instance is left unfilled, to break the
                        // cycle.
                        Object item = dataObject.DataType.CreateInstance();
                        // загружаем объект не из кеша
                        if (!dataObject.IsLoaded)
                            dataObject.LoadObject(item, false);
                        if (item != null)
                            items.Add(item);
                    }
                }
            }
        }

        internal void LoadList(object objectToLoad, bool isDbCash)
        {
            foreach (DataFieldList dataField in DataType.DataFieldsList)
            {
                // The property must already hold a list here, unlike in LoadChildren.
                IList items = dataField.GetPropertyValue(objectToLoad) as IList;

                items.Clear();

                IList<IDataObject> dataObjects = dataField.GetData(this);

                foreach (DataObject dataObject in dataObjects)
                {
                    // умолчательный вызов, который должен обеспечить
                    // рекурсивное вычисление кеша данных
                    if (isDbCash)
                    {
                        items.Add(dataObject.Object);
                    }
                    else
                    {
                        // List entries are loaded without checking IsLoaded, so each entry is
                        // always a fully loaded fresh instance.
                        Object item = dataObject.DataType.CreateInstance();
                        // загружаем объект не из кеша
                        dataObject.LoadObject(item, false);
                        items.Add(item);
                    }
                }
            }
        }

        #endregion

        private void SetPrimitiveFields(object objectToLoad, DataField field)
        {
            // The stored value is converted to the property's type, unless it is null, the types
            // already match, the property is an Image, or the property is an enum. For example, a
            // stored Int64 of 5 becomes Int32 5 for an Int32 property.
            object val = field.GetValue(this);

            if (val != null && field.GetPropertyType() != typeof(System.Drawing.Image) && val.GetType() != field.GetPropertyType() && !field.GetPropertyType().IsEnum)
            {
                // Convert.ChangeType throws InvalidCastException when the stored value cannot be
                // converted to the property type.
                val = Convert.ChangeType(val, field.GetPropertyType());
            }

            field.SetPropertyValue(objectToLoad, val);
        }

        #region IExcelExportable Members

        public IRow GetExcelRow()
        {
            // Cells are appended in a fixed order: primitive fields, then file references, then
            // non-private parents. Null values give empty cells, so every included field keeps its
            // column.
            Row row = new Row();

            // Выгрузка примитивных полей
            foreach (DataFieldPrimitive field in DataType.DataFieldsPrimitive)
            {
                object val = field.GetValue(this);
                if (val == null)
                {
                    row.Cells.Add(new Cell(String.Empty));
                    continue;
                }

                // Enum values are written as the string that EnumManager gives for the enum
                // member.
                if (field.PropertyType.IsEnum)
                    row.Cells.Add(new Cell(EnumManager.GetStringValue(field.PropertyType, Enum.ToObject(field.PropertyType, val)), false));
                else if (field.PropertyType == typeof(Boolean))
                {
                    string boolStr = new BoolConverter().ConvertToString(val);
                    row.Cells.Add(new Cell(boolStr, false));
                }
                else if (field.PropertyType == typeof(Int32) || field.PropertyType == typeof(Double))
                    row.Cells.Add(new Cell(Galmeria.Studio.Utils.Converter.ToString(val), true));
                else
                    row.Cells.Add(new Cell(Galmeria.Studio.Utils.Converter.ToString(val), false));
            }

            // Выгрузка полей ссылок
            foreach (DataFieldFileReference field in DataType.DataFieldsFileReference)
            {
                object val = field.GetValue(this);

                row.Cells.Add(new Cell(Galmeria.Studio.Utils.Converter.ToString(val),false));
            }

            // Выгрузка родительских полей
            foreach (DataFieldParent field in DataType.DataFieldsParent)
            {
                // Private references add no cell at all, so they produce no column in the row.
                if (field.IsPrivateRef)
                    continue;

                IDataObject parentObj = field.GetParentData(this);

                if (parentObj == null)
                {
                    row.Cells.Add(new Cell(string.Empty,false));
                    continue;
                }

                // A parent is exported by its display text, not its Id.
                row.Cells.Add(new Cell(parentObj.Text, false));
            }
            return row;
        }

        public void ExportToExcel()
        {
            // Without a configured generator nothing is written.
            if (AddIn.ExcelGenerator == null)
                return;

            List<IRow> data = new List<IRow>();
            // Header rows from the type come first, followed by this object's single row.
            data.AddRange(DataType.GetExcelHeader());
            data.Add(GetExcelRow());
            AddIn.ExcelGenerator.Write(data);
        }

        #endregion

        #region IDataObject Members


        public Galmeria.Reflection.IItemType ItemType
        {
            get { return DataType; }
        }

        public virtual object Object
        {
            // The base class has no runtime object and returns null. Object matching and
            // cache-mode loading depend on the value that derived types return.
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Выключить обновления в проекте.
        /// </summary>
        public void StopUpdate()
        {
            // Switches project updates off. It pairs with BeginUpdate, which switches them back
            // on.
            if (DataSource != null)
                DataSource.IsUpdatable = false;
        }

        /// <summary>
        /// Включить обновления в проекте.
        /// </summary>
        public void BeginUpdate()
        {
            // Despite its name, this turns updates back on, undoing StopUpdate.
            if (DataSource != null)
                DataSource.IsUpdatable = true;
        }

        #region IExportable Members

        int IExportable.GetExportableObjectsCount()
        {
            return 1;
        }

        IDataObject[] IExportable.GetExportableDataObjects()
        {
            // A single object exports only itself, matching the count of 1.
            return new DataObject[] { this };
        }

        #endregion

        #region IPropertyGridImageProvider Members

        /// <summary>
        /// Возвращает изображение, которое должно быть показано в PropertyGrid у выбранного объекта
        /// </summary>
        System.Windows.Media.ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                // Получим изображение из главных полей
                foreach (IDataFieldPrimitive field in DataType.DataFieldsPrimitive.Where(dataFieldPrimitive => dataFieldPrimitive.MainImage))
                {
                    return field.GetValue(this) as System.Windows.Media.ImageSource;
                }

                foreach (DataFieldParent dataField in DataType.DataFieldsParent)
                {
                    if (dataField.MainImage)
                    {
                        // A main-image parent supplies its own property-grid image when it is an
                        // image provider. Otherwise the search continues.
                        IPropertyGridImageProvider parentImageProvider = dataField.GetValue(this) as IPropertyGridImageProvider;
                        if (parentImageProvider != null)
                            return parentImageProvider.PropertyGridImage;                            
                    }
                }

                // получим изображение из массива ссылок на файлы
                System.Windows.Media.ImageSource img = null;
                // The loop does not stop on a match, so the last main-image file reference wins.
                // If that one yields null, the object's own provider is tried next.
                foreach (DataFieldFileReference dataField in DataType.DataFieldsFileReference)
                {
                    if (dataField.FieldType == DataFieldFileReferenceType.Image && dataField.IsMainImage)
                    {
                        string fileName = dataField.GetValue(this) as string;
                        img = DataSource.GetImg(fileName);
                    }
                }

                if (img == null)
                {
                    // Last fallback: the runtime Object's own image, when it is an image provider.
                    IPropertyGridImageProvider imageProvider = this.Object as IPropertyGridImageProvider;
                    if (imageProvider != null)
                    {
                        img = imageProvider.PropertyGridImage;
                    }
                }

                return img;
            }
        }

        /// <summary>
        /// Возвращает путь к изображению, которое должно быть показано в PropertyGrid у выбранного объекта
        /// </summary>
        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get
            {
                foreach (DataFieldFileReference field in DataType.DataFieldsFileReference)
                {
                    // The first file reference that is an image and flagged as main decides the
                    // path. Later ones are not checked.
                    if (field.FieldType != DataFieldFileReferenceType.Image || !field.IsMainImage)
                        continue;

                    string fileName = field.GetValue(this) as string;

                    if (string.IsNullOrEmpty(fileName))
                        return string.Empty;

                    string imagePath = string.Empty;
                    if (!field.IsFixedPath)
                    {
                        // A relative file name is resolved inside a folder named after the project
                        // file and placed beside it. For example, project Proj.sdf in folder D and
                        // file a.png give D/Proj/a.png.
                        string projectPath = Path.Combine(Path.GetDirectoryName(DataSource.Path), Path.GetFileNameWithoutExtension(DataSource.Path));
                        imagePath = Path.Combine(projectPath, fileName);
                    }
                    else
                    {
                        // A fixed path is returned as stored.
                        imagePath = fileName;
                    }
                    return imagePath;

                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Событие, возникающее при изменении изображения 
        /// </summary>
        private event EventHandler _PropertyGridImageChanged;

        /// <summary>
        /// Событие, возникающее при изменении изображения (в этом случае PropertyGrid должен обновиться)
        /// </summary>
        public event EventHandler PropertyGridImageChanged
        {
            // The public event only forwards subscriptions to the private event, which
            // OnPropertyGridImageChanged raises.
            add { _PropertyGridImageChanged += value; }
            remove { _PropertyGridImageChanged -= value; }
        }

        /// <summary>
        /// Активировать событие PropertyGridImageChanged 
        /// </summary>
        public void OnPropertyGridImageChanged()
        {
            if (_PropertyGridImageChanged != null)
                _PropertyGridImageChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Нижний прикладной уровень

        /// <summary>
        /// Получает значение свойства из базы данных.
        /// </summary>
        /// <param name="fieldName">Имя свойства.</param>
        /// <returns>Значение свойства.</returns>
        public object GetSqlValue(string fieldName)
        {
            // Reads one column of this object's row, using the collection name as the table name
            // and Id as the key.
            return DataSource.GetSqlValue(fieldName, DataTypedSource.Name, Id);
        }

        /// <summary>
        /// Записывает значение одного свойства в базу данных.
        /// </summary>
        /// <param name="fieldName">Имя свойства.</param>
        /// <param name="val">Записываемое значение.</param>
        public void SetSqlValue(string fieldName, object val)
        {
            //В базе нельзя записывать null.
            if( val == null )
                val = DBNull.Value;

            // A column that the table does not contain is skipped without error, after null has
            // been mapped to DBNull.
            if (!DataSource.ContainsSqlColumn(fieldName, DataTypedSource.Name))
                return;

            try
            {                
                // Table, column and Id are written into the command text, while the value goes in
                // as the @value parameter.
                string commandText = string.Format("UPDATE [{0}] SET [{1}]=@value Where [Id] = '{2}'", DataTypedSource.Name, fieldName, Id);
                
                DbCommand command = DataSource.CreateDbCommand(commandText, DataSource.DbConnection);
                command.Parameters.Add(new SqlCeParameter("@value", val));

                // Errors from building or running the command are caught and dropped, so the
                // caller gets no indication of whether the row was updated.
                DataTypedSource.ExecuteNonQuerySqlCmd(command);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reset Object
        /// </summary>
        public virtual void ResetObject()
        { }

        public object GetLazyValue(string fieldName)
        {
            object val;
            // The first read of a field queries the database, and later reads return the cached
            // value. A null result is cached as well, because the key is then present.
            if (!_lazyVals.TryGetValue(fieldName, out val))
            {
                val = GetSqlValue(fieldName);
                _lazyVals.Add(fieldName, val);
            }
            return val;
        }

        public void SetLazyValue(string fieldName, object value)
        {
            // The cache is updated before the database write, and stays updated even when
            // SetSqlValue skips a missing column.
            if (_lazyVals.ContainsKey(fieldName))
            {
                _lazyVals[fieldName] = value;
            }
            else
            {
                _lazyVals.Add(fieldName, value);
            }

            SetSqlValue(fieldName, value);
        }

        #endregion

        /// <summary>
        /// Тип строки, хранящий соответствующий класс-обертку.
        /// </summary>
        [Obsolete]
        public class CustomDataRow : DataRow
        {
            internal DataObject _dataObject;
            
            /// <summary>
            /// The DataRowBuilder comes from the DataTable that creates rows of this type.
            /// </summary>
            public CustomDataRow(DataObject dataObject, DataRowBuilder builder)
                : base(builder)
            {
                _dataObject = dataObject;
                // Attaching here is what fills the DataObject's _dataRow, so creating the row also
                // refreshes the object's text.
                _dataObject.SetDataRow(this);
            }

            public DataObject DataObject
            {
                get { return _dataObject; }
            }
        }
    }
}
