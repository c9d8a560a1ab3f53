/*
 * Wraps one DataTable of a DataSource as a tree node whose children are DataObjects, one per row,
 * and keeps the three in step. Row events from the DataTable push column values into each
 * DataObject's Object. Adds and removals in the child collection insert or delete rows, then write
 * to the database through a DbDataAdapter whose INSERT, UPDATE and DELETE commands are built from
 * the table's columns. While DataSource.IsUpdatable is false, table saves and SQL commands are
 * queued and later run by UpdateDelayedTables; between BeginLoadData and EndLoadData,
 * row-to-object copies are queued and replayed by Update. The flags _addOperation and the static
 * _deleteOperation decide whether a collection change touches the table, so adds and removals must
 * go through AddDataObject and the remove methods. Around this sit the context menu, Excel import
 * and export, cloning, alphabetical sorting and a link check that blocks removing objects still
 * referenced elsewhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;

using System.Windows.Controls;
using System.Windows.Forms;

using Galmeria.Studio.Utils;

namespace Galmeria.Data
{
	/// <summary>
	/// Типизированный источник данных, ярлык для обращения к конкретному DataTable в источнике DataSource
	/// </summary>
	class DataTypedSource : Galmeria.Studio.Tree.ItemComposite, IDataTypedSource
	{
		/// <summary>
		/// The data type this table mirrors; when it is null the constructor returns before
		/// creating a table or attaching any handler.
		/// </summary>
		private DataType _dataType;
		/// <summary>
		/// Adapter for the main table; AcceptChanges writes through it only when it is set, and
		/// BuildCommands fills its commands the first time it has no UpdateCommand.
		/// </summary>
		private DbDataAdapter _adapter;
		private DataTable _dataTable;
		/// <summary>
		/// Static, so every instance shares this flag. While any source runs a removal, Remove
		/// events in every other typed source (such as those holding private objects) also delete
		/// their rows, and Change events in every source trigger an immediate save.
		/// </summary>
		private static bool _deleteOperation;
		/// <summary>
		/// Extra adapters, each keyed to the name of a table in DataSource.DataSet; AcceptChanges
		/// saves them after the main table and skips entries whose name is empty.
		/// </summary>
		private Dictionary<DbDataAdapter, string> _adaptersForCollection = new Dictionary<DbDataAdapter, string>();

		/// <summary>
		/// Builds the node's context menu from the base items plus commands for this table; each
		/// delegate acts on this instance when it is clicked, not when the menu is built.
		/// </summary>
		public override List<Galmeria.Studio.Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<Galmeria.Studio.Tree.ContextMenuCommandItem> menuItems = base.GetMenuItems(isReadOnly);

			// A table listed in AddIn.ReadOnlyTables is treated as read-only even when the caller
			// allows editing.
			isReadOnly = isReadOnly || AddIn.ReadOnlyTables.Contains(Name);

			if (!isReadOnly)
			{
				menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Добавить объект") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
					// AddNewDataObject already inserts and saves the row; the steps below let the
					// filter hook and the type's initializator adjust the new Object, which is
					// then saved again.
					var newDataObject = AddNewDataObject();
					object newObj = newDataObject.Object;

					if (DataSource.NewFiltredObject != null)
					{
						DataSource.NewFiltredObject(newObj);
					}

					if (DataType.Initializator != null)
					{
						// Activator.CreateInstance needs a public parameterless constructor on the
						// initializator type; an instance that does not implement
						// IDbObjectUserCreateInitializator is skipped.
						var initializator = Activator.CreateInstance(DataType.Initializator) as IDbObjectUserCreateInitializator;
						if (initializator != null)
						{
							initializator.Init(newDataObject);
						}
					}

					// Writes the Object back into the row after the filter and the initializator
					// have changed it.
					newDataObject.SaveObject(newObj);

					if (eventArgs.TreeControl != null)
						eventArgs.TreeControl.SelectedItem = newDataObject;
				},
				Image = Galmeria.Platform.Images.TreeNew
				});
			}

			// Because isReadOnly already includes the ReadOnlyTables check, this is false only
			// when the caller asked for read-only and the table is not listed; listed tables keep
			// import/export.
			if (!isReadOnly || AddIn.ReadOnlyTables.Contains(Name))
			{
				if (AddIn.DataBase.ExternalSources.Count > 0)
				{
					menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Импорт/экспорт") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
						// Pulls data from the external sources into this source, for this data
						// type only; the returned objects are then searched for one to select.
						List<IDataObject> exportResult = AddIn.DataBase.ExportFromExternal(new List<IDataSource>() { DataSource }, DataType);
						if (eventArgs.TreeControl != null)
						{
							// Both lists are walked backwards, so the node selected is the last
							// exportable object of the last export result that belongs to this
							// table; founded ends both loops.
							exportResult.Reverse();
							bool founded = false;
							foreach (IDataObject dataObj in exportResult)
							{
								var reverseList = new List<IDataObject>(dataObj.GetExportableDataObjects());
								reverseList.Reverse();
								foreach (IDataObject linkObj in reverseList)
								{
									if (DataObjects.Contains(linkObj as DataObject))
									{
										eventArgs.TreeControl.SelectedItem = linkObj;
										founded = true;
										break;
									}
								}
								if (founded)
									break;
							}
						}
					},
					Image = Galmeria.Platform.Images.TreeUpdate
					});
				}
			}

			if (AddIn.ExcelGenerator != null)
			{
				// Excel import is offered only for editable tables, while the export below is
				// offered for read-only ones too.
				if (!isReadOnly)
				{
					//Импорт из MS Excel
					menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Импортировать из MS Excel (один файл)") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
						ImportFromExcel();
					},
					Image = Galmeria.Platform.Images.TreeUpdate
					});

					//Импорт директории из MS Excel
					menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Импортировать из MS Excel (директория)") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
						ImportFromExcelDir();
					},
					Image = Galmeria.Platform.Images.TreeUpdate
					});
				}

				//Экспорт в MS Excel
				menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Экпортировать в MS Excel") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
					ExportToExcel();
				},
					Image = Galmeria.Platform.Images.TreeUpdate
				});
			}

			if (!isReadOnly)
			{
				menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Редактировать таблицу") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
					EditWithTableEditor();
				},
				Image = Galmeria.Platform.Images.TableWithOutKey
				});


				menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Сортировать по алфавиту") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
					if (GalvaRio.Utils.MessageBox.Show("Вы уверены что хотите произвести сортировку по алфавиту?", "Подтверждение сортировки", Galmeria.Utils.BvMessageBoxButton.YesNo) == Galmeria.Utils.BvDialogResult.Yes)
						SortDataObjectsByText();
				},
				Image = Galmeria.Platform.Images.TreeNav
				});


				menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem("Очистить таблицу") { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
					ClearWithConfirmation();
				},
				Image = Galmeria.Platform.Images.TreeCancel
				});
			}


			// Commands supplied by the data type are appended after a separator, and only when the
			// type supplies at least one.
			if (DataType.ContextMenu != null)
			{
				var items = DataType.ContextMenu.GetItems();
				if (items.Count > 0)
				{
					menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem() { CommandType = Galmeria.Studio.Tree.ContextMenuCommandItemType.Separator });
					// Snapshot of the objects at the time the menu is built; a command clicked
					// later receives this list even if objects were added or removed in the
					// meantime.
					var objs = new List<IDataObject>();
					objs.AddRange(DataObjects);
					foreach (var item in items)
					{
						// Copied into a local so that each delegate keeps its own item instead of
						// sharing the loop variable.
						var menuItem = item;
						menuItems.Add(new Galmeria.Studio.Tree.ContextMenuCommandItem(menuItem.Text, menuItem.Image) { ClickDelegate = delegate(Galmeria.Studio.Tree.MenuItemClickEventArgs eventArgs) {
							// While IsUpdatable is false, AcceptChanges and ExecuteNonQuerySqlCmd
							// queue their work instead of writing; the finally turns writing back
							// on even when the command throws.
							DataSource.IsUpdatable = false;
							try
							{
								try
								{
									menuItem.Click(objs);
								}
								catch { } //если это отменено
							}
							finally
							{
								DataSource.IsUpdatable = true;
							}
						} });
					}
				}
			}

			return menuItems;
		}

		/// <summary>
		/// Same as passing a null table, so CreateTable builds a fresh one.
		/// </summary>
		public DataTypedSource(DataType dataType) : this(dataType, null)
		{ }
		

		#region Constructor
		/// <summary>
		/// Rows whose copy into their object was postponed by UpdateDataObject during a load;
		/// Update replays them and empties the list.
		/// </summary>
		private List<DataObject.CustomDataRow> _rowForUpdate = new List<DataObject.CustomDataRow>();
		/// <summary>
		/// Конструктор
		/// </summary>
		public DataTypedSource(DataType dataType, CustomDataTable dataTable)
		{
			this._dataType = dataType;

			// With no data type, Name, the table and all event wiring stay unset.
			if (_dataType == null)
				return;

			Name = _dataType.Name;
			Text = _dataType.Text;
			Image = Galmeria.Platform.Images.TableWithOutKey;

			// A supplied table is used as it is and CreateTable is skipped; its rows must be
			// DataObject.CustomDataRow, because the row handlers throw on any other row type.
			if (dataTable != null)
				_dataTable = dataTable;
			else
				CreateTable();

			// From here on, table events and child-collection events drive each other: a
			// collection Add inserts a row, and a row added to the table from elsewhere adds its
			// object as a child.
			DataObjects.CollectionChanged += new EventHandler<Galmeria.Studio.Tree.ItemCollectionChangeEventArgs>(Children_CollectionChanged);

			_dataTable.RowChanged += new DataRowChangeEventHandler(OnDataTableRowChanged);
			_dataTable.RowDeleted += new DataRowChangeEventHandler(ObDataTableRowDeleted);
			_dataTable.ColumnChanged += new DataColumnChangeEventHandler(OnDataTableColumnChanged);

			IsCategorized = true;
		}
		/// <summary>
		/// Children are created as a DataObjectCollection, which is the type DataObjects casts them
		/// to.
		/// </summary>
		protected override Galmeria.Studio.Tree.IItemCollection<Galmeria.Studio.Tree.IItem> CreateItemCollection()
		{
			return new DataObjectCollection(this);
		}
		#endregion

		#region Events
		public event EventHandler DataTableChanged;

		/// <summary>
		/// Raised after every handled row or column event; the handler is copied to a local before
		/// the null check.
		/// </summary>
		private void OnDataTableChanged()
		{
			var handler = DataTableChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		/// <summary>
		/// Runs on each column edit: refreshes the object's text, then copies the edited column
		/// into the Object, unless the row is deleted or detached.
		/// </summary>
		private void OnDataTableColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			DataObject.CustomDataRow row = e.Row as DataObject.CustomDataRow;
			if (row != null)
			{
				row.DataObject.UpdateText();

				if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
					return;

				// Only the edited column is copied. A primitive field of that name gets its value,
				// and a parent field of that name gets the linked parent's Object when a parent is
				// found.
				var dataField = DataType.DataFieldsPrimitive[e.Column.ColumnName] as DataFieldPrimitive;
				if (dataField != null)
					dataField.SetPropertyValue(row.DataObject.Object, dataField.GetValue(row.DataObject));

				var dataParentField = DataType.DataFieldsParent[e.Column.ColumnName] as DataFieldParent;
				if (dataParentField != null)
				{
					var parentData = dataParentField.GetParentData(row.DataObject);
					if (parentData != null)
					{
						dataParentField.SetPropertyValue(row.DataObject.Object, parentData.Object);
					}
				}
			}
			// Raised even when the row is not a CustomDataRow.
			OnDataTableChanged();
		}
		/// <summary>
		/// A deleted row takes its object out of the children; under the delete flag this also
		/// removes its private objects and saves.
		/// </summary>
		private void ObDataTableRowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataObject.CustomDataRow row = e.Row as DataObject.CustomDataRow;
			if (row == null)
				throw new Exception("Row can't be null");

			// The check skips a second removal when the deletion started from the collection side.
			if (DataObjects.Contains(row.DataObject))
				RemoveDataObject(row.DataObject);
			OnDataTableChanged();
		}
		private void OnDataTableRowChanged(object sender, DataRowChangeEventArgs e)
		{
			// DataTable.AcceptChanges raises Commit for every row; returning here keeps the save
			// in AcceptChanges from re-entering this handler.
			if (e.Action == DataRowAction.Commit)
				return;

			DataObject.CustomDataRow row = e.Row as DataObject.CustomDataRow;
			if (row == null)
				throw new Exception("Row can't be null");

			switch (e.Action)
			{
				case DataRowAction.Add:
					// A row added straight to the table gets its object added as a child. A row
					// inserted by the collection handler already belongs to this source, so only
					// its values are copied.
					if (row.DataObject.DataTypedSource != this)
						AddDataObject(row.DataObject);
					UpdateDataObject(row);
					break;
				case DataRowAction.Delete:
					if (DataObjects.Contains(row.DataObject))
						RemoveDataObject(row.DataObject);
					break;
				// RejectChanges raises Rollback. A row that ends up deleted or detached, such as
				// an undone insert, loses its object; a row restored to Unchanged, such as an
				// undone delete, gets its object back with its values copied again.
				case DataRowAction.Rollback:
					if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
						if (DataObjects.Contains(row.DataObject))
							RemoveDataObject(row.DataObject);
					if (row.RowState == DataRowState.Unchanged)
					{
						if (!DataObjects.Contains(row.DataObject))
							AddDataObject(row.DataObject);
						UpdateDataObject(row);
					}
					break;
				// While a removal is running, any row edit is saved at once instead of waiting for
				// the next AcceptChanges.
				case DataRowAction.Change:
					if (_deleteOperation)
						AcceptChanges();
					break;
			}
			OnDataTableChanged();
		}

		/// <summary>
		/// Replays the copies queued during a load in their queued order, then empties the queue;
		/// EndLoadData calls it.
		/// </summary>
		public void Update()
		{
			foreach (var row in _rowForUpdate)
				UpdateDataObject(row);
			_rowForUpdate.Clear();
		}

		/// <summary>
		/// Copies every column of the row into the data object's Object: primitive fields that are
		/// not read-only get their value, and parent fields get the parent's Object.
		/// </summary>
		private void UpdateDataObject(DataObject.CustomDataRow row)
		{
			// During a load the row is only queued, so a row that is added and then rolled back is
			// queued twice and copied twice by Update.
			if (_dataLoad)
			{
				_rowForUpdate.Add(row);
				return;
			}
			// Deleted and detached rows have no current values to copy.
			if (row.RowState == DataRowState.Deleted ||
				row.RowState == DataRowState.Detached)
				return;

			// IsDbSerialization is set on the Object only for the length of the copy, and the
			// finally clears it even if a setter throws.
			IDbObject dbObj = row.DataObject.Object as IDbObject;
			if (dbObj != null)
				dbObj.IsDbSerialization = true;

			try
			{
				row.DataObject.UpdateText();
				foreach (DataColumn column in row.Table.Columns)
				{

					var dataField = DataType.DataFieldsPrimitive[column.ColumnName] as DataFieldPrimitive;
					if (dataField != null && !dataField.IsReadOnly)
						dataField.SetPropertyValue(row.DataObject.Object, dataField.GetValue(row.DataObject));

					var dataParentField = DataType.DataFieldsParent[column.ColumnName] as DataFieldParent;
					if (dataParentField != null)
					{
						var parentData = dataParentField.GetParentData(row.DataObject);
						if (parentData != null)
						{
							dataParentField.SetPropertyValue(row.DataObject.Object, parentData.Object);
						}
					}
				} 
			}
			finally
			{
				if (dbObj != null)
					dbObj.IsDbSerialization = false;
			}
		}

		/// <summary>
		/// Set only inside AddDataObject; a collection Add without it, such as the re-adds in
		/// SortDataObjectsByText, leaves the table untouched.
		/// </summary>
		private bool _addOperation;

		/// <summary>
		/// Mirrors child-collection changes into the table. Add acts only under _addOperation and
		/// Remove and BeforeRemove only under _deleteOperation; Set and Clear do nothing.
		/// </summary>
		private void Children_CollectionChanged(object sender, Galmeria.Studio.Tree.ItemCollectionChangeEventArgs e)
		{
			DataObject dataObj = e.Element as DataObject;
			switch (e.Action)
			{
				case Galmeria.Studio.Tree.ItemCollectionChangeAction.Add:
					if (_addOperation == false)
						return;
					// The row is inserted only when its id is not already a key, so re-adding an
					// object whose row is in the table raises no duplicate-key error.
					if (!_dataTable.Rows.Contains(dataObj.DataRow["id"]))
						_dataTable.Rows.Add(dataObj.DataRow);


					// A new object gets its private parent objects once; clearing IsNew stops
					// later Add or Refresh events from creating them again.
					if (dataObj.IsNew)
					{
						CreatePrivateDataObjects(dataObj);
						dataObj.IsNew = false;
					}
					AcceptChanges();
					break;
				case Galmeria.Studio.Tree.ItemCollectionChangeAction.Refresh:
					// Refresh first deletes rows whose object no longer belongs to any typed
					// source, then inserts rows for children that are still new.
					List<DataRow> nullDataTypedSourceRows = new List<DataRow>();
					foreach (DataObject.CustomDataRow dataRow in _dataTable.Rows)
						if (dataRow.DataObject.DataTypedSource == null)
							nullDataTypedSourceRows.Add(dataRow);
					foreach (DataRow dataRow in nullDataTypedSourceRows)
						dataRow.Delete();
					for (int i = 0; i < DataObjects.Count; i++)
					{
						DataObject dataObject = DataObjects[i] as DataObject;
						if (dataObject.IsNew)
						{
							if (!_dataTable.Rows.Contains(dataObject.DataRow["id"]))
							{
								_dataTable.Rows.Add(dataObject.DataRow);
							}
							// OrderNumber is the 1-based position among the children, so the
							// object at index 2 gets 3.
							dataObject.OrderNumber = i + 1;
							CreatePrivateDataObjects(dataObject);
							dataObject.IsNew = false;
						}
					}
					AcceptChanges();
					break;
				case Galmeria.Studio.Tree.ItemCollectionChangeAction.Remove:
					if (_deleteOperation == false)
						return;
					// A row that is already deleted or detached, or whose id is not in the table,
					// is left alone, so removing an object twice does not throw.
					if (dataObj.DataRow != null &&
						dataObj.DataRow.RowState != System.Data.DataRowState.Deleted &&
						dataObj.DataRow.RowState != System.Data.DataRowState.Detached &&
						_dataTable.Rows.Contains(dataObj.DataRow["id"]))
					{
						dataObj.DataRow.Delete();
					}
					AcceptChanges();
					break;
				// BeforeRemove arrives ahead of Remove, so private parents and children are taken
				// out of their own sources while this object's links can still be read.
				case Galmeria.Studio.Tree.ItemCollectionChangeAction.BeforeRemove:
					if (_deleteOperation == false)
						return;
					DestroyPrivateDataObjects(dataObj);
					AcceptChanges();
					break;
				case Galmeria.Studio.Tree.ItemCollectionChangeAction.Set:
				case Galmeria.Studio.Tree.ItemCollectionChangeAction.Clear:
				default:
					break;
			}
		}
		/// <summary>
		/// Removes, from their own typed sources, the parent objects and child objects that this
		/// object holds through private references.
		/// </summary>
		private void DestroyPrivateDataObjects(DataObject dataObject)
		{
			foreach (DataFieldParent relate in dataObject.DataType.DataFieldsParent)
			{
				if (relate.IsPrivateRef)
				{
					var data = relate.GetParentData(dataObject) as DataObject;
					if (data != null)
					{
						data.DataTypedSource.DataObjects.Remove(data);
					}
				}
			}
			foreach (DataFieldChild relate in dataObject.DataType.DataFieldsChildren)
			{
				if (relate.IsPrivateRef)
				{
					var data = relate.GetData(dataObject);
					foreach (IDataObject private_dataObject in data)
					{
						private_dataObject.DataTypedSource.DataObjects.Remove(private_dataObject);
					}
				}
			}
		}
		/// <summary>
		/// Sets the static delete flag around the removal so that the collection handler deletes
		/// the row and the private objects; unlike the IDataObject overloads, it does no link check
		/// and asks no question.
		/// </summary>
		public void RemoveDataObject(DataObject dataObject)
		{
			_deleteOperation = true;
			DataObjects.Remove(dataObject);
			_deleteOperation = false;
		}

		/// <summary>
		/// Gives a new object a fresh object for each private parent reference; the object is
		/// created in the referenced type's source, linked, and then saved in that source.
		/// </summary>
		private void CreatePrivateDataObjects(DataObject newDataObject)
		{
			foreach (DataFieldParent relate in newDataObject.DataType.DataFieldsParent)
			{
				if (relate.IsPrivateRef)
				{
					var data = DataSource.GetDataTypedSource(relate.ReferenceType as IDataType).AddNewDataObject();
					relate.SetParentData(newDataObject, data);
					(DataSource.GetDataTypedSource(relate.ReferenceType as IDataType) as DataTypedSource).AcceptChanges();
				}
			}
		}
		#endregion

		#region Private & Internal Methods
		/// <summary>
		/// Создание DataTable
		/// </summary>
		public void CreateTable()
		{
			// With no data type, no table is built and _dataTable keeps its current value.
			if (_dataType == null)
				return;

			//Создаю таблицу типа DataTable
			DataTable = new CustomDataTable(_dataType, Name);

			//Создаю колонку
			DataColumn colSpecial = new DataColumn("id");
			// id is an auto-increment int key starting at 1 with step 1, so new rows get 1, 2, 3,
			// and Rows.Find and Rows.Contains look objects up by it.
			colSpecial.DataType = typeof(int);
			colSpecial.AutoIncrement = true;
			colSpecial.AutoIncrementSeed = 1;
			colSpecial.AutoIncrementStep = 1;
			colSpecial.Unique = true;

			//Добавляю колонку в DataTable
			_dataTable.Columns.Add(colSpecial);

			//Делаю колонку первичным ключом
			_dataTable.PrimaryKey = new DataColumn[] { colSpecial };

			foreach (DataFieldPrimitive dataField in DataType.DataFieldsPrimitive)
			{
				// Lazy-load and read-only fields get no column, so they are never stored in this
				// table.
				if (!dataField.IsLazyLoad && !dataField.IsReadOnly)
				{
					DataColumn col = new DataColumn(dataField.Name);
					Type colType = dataField.GetPropertyType();

					// The column type comes from the mapped property type (colors become string,
					// images become byte[]); MaxLength is applied only when the property itself is
					// a string.
					col.DataType = GetColumnType(colType);
					if (colType == typeof(System.String))
						col.MaxLength = dataField.MaxLength;

					col.DefaultValue = GetDefaultValue(dataField, colType);

					_dataTable.Columns.Add(col);
				}
			}
			foreach (DataFieldFileReference dataField in DataType.DataFieldsFileReference)
			{
				DataColumn col = new DataColumn(dataField.Name) { DataType = dataField.GetPropertyType() };
				_dataTable.Columns.Add(col);
			}
			foreach (DataFieldParent dataField in DataType.DataFieldsParent)
			{
				// The parent's id, read back by DataFieldParent.GetParentData under the field's name.
				_dataTable.Columns.Add(new DataColumn(dataField.Name) { DataType = typeof(int), DefaultValue = DBNull.Value });
				// For each parent field, the first child field on the related type that points
				// back to it by name decides whether an extra "{name}_index" column is added. A
				// parent field "Owner" with an ordered child field gives "Owner_index"; with an
				// unordered one, no column is added.
				foreach (DataFieldChild dataChildField in dataField.RelationType.DataFieldsChildren)
				{
					if (dataChildField.RelationField == dataField.Name)
					{
						if (!dataChildField.IsOrdered)
							break;

						DataColumn newCol = new DataColumn(string.Format("{0}_index", dataField.Name)) { DataType = typeof(int), DefaultValue = DBNull.Value };
						_dataTable.Columns.Add(newCol);
						break;
					}
				}
			}

			// Every table ends with OrderNumber and CwPCode, both ints with a default of 0.
			DataColumn orderNumberColumn = new DataColumn("OrderNumber") { DataType = typeof(int), DefaultValue = 0 };
			_dataTable.Columns.Add(orderNumberColumn);

			DataColumn cwPCodeColumn = new DataColumn("CwPCode") { DataType = typeof(int), DefaultValue = 0 };
			_dataTable.Columns.Add(cwPCodeColumn);
		}
		/// <summary>
		/// bool gives false, int and double give 0, and any other type gives null. A default set on
		/// the field replaces these, so a string field with default "abc" gets "abc" and one
		/// without a default gets null.
		/// </summary>
		static internal object GetDefaultValue(DataFieldPrimitive dataField, Type colType)
		{
			object retval = null;
			if (colType == typeof(bool))
			{
				retval = false;
			}
			if (colType == typeof(int) || colType == typeof(double))
			{
				retval = 0;
			}

			if (dataField.DefaultValue != null)
				retval = dataField.DefaultValue;

			return retval;
		}

		/// <summary>
		/// Storage type for a property type: CwColor becomes string, image sources become byte[],
		/// and anything else is returned unchanged.
		/// </summary>
		static internal Type GetColumnType(Type colType)
		{
			if (colType == typeof(Galmeria.Utils.CwColor))
			{
				return typeof(System.String);
			}
			else if (MediaTypes.IsImageSource(colType))
			{
				return typeof(byte[]);
			}
			else
				return colType;
		}


		/// <summary>
		/// Метод актуализирует изменения в БД
		/// </summary>
		public void AcceptChanges()
		{
			// Saves the main table, then each extra adapter's table. Errors are logged, not
			// thrown, so callers carry on after a failed save.
			try
			{
				if (DataAdapter != null)
					AcceptChanges(DataTable, DataAdapter);
			}
			catch(Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
			finally
			{
				// Row states are accepted only when writing is on; while writing is off they stay
				// pending, so the queued update still sees the changes.
				if (DataSource.IsUpdatable)
					DataTable.AcceptChanges();
			}

			try
			{
				foreach (DbDataAdapter adapter in AdaptersForCollection.Keys)
				{
					string tableName = string.Empty;
					// TryGetValue leaves tableName null when the key is missing, and empty or null
					// names are skipped.
					AdaptersForCollection.TryGetValue(adapter, out tableName);

					if (!string.IsNullOrEmpty(tableName))
					{
						DataTable dataTable = DataSource.DataSet.Tables[tableName];
						AcceptChanges(dataTable, adapter);

						if (DataSource.IsUpdatable)
							dataTable.AcceptChanges();
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionLogger.Log(ex);
			}
		}

		/// <summary>
		/// Tables whose save was postponed while IsUpdatable was false, each kept once together
		/// with its adapter.
		/// </summary>
		Dictionary<DataTable, DbDataAdapter> _tableForUpdate = new Dictionary<DataTable, DbDataAdapter>();

		/// <summary>
		/// SQL commands postponed by ExecuteNonQuerySqlCmd while writing was off.
		/// </summary>
		List<DbCommand> _cmdsForUpdate = new List<DbCommand>();

		/// <summary>
		/// Runs the postponed table saves, accepting each table after it is written, then the
		/// postponed commands, and finally empties both queues.
		/// </summary>
		public void UpdateDelayedTables()
		{
			foreach (KeyValuePair<DataTable, DbDataAdapter> keyValuePair in _tableForUpdate)
			{
				AcceptChanges(keyValuePair.Key, keyValuePair.Value);
				keyValuePair.Key.AcceptChanges();
			}
			// Each command is disposed after running. A failing command is logged, and the
			// remaining commands still run and are disposed.
			foreach (DbCommand cmd in _cmdsForUpdate)
			{
				try
				{
					using (cmd)
						cmd.ExecuteNonQuery();
				}
				catch (Exception ex)
				{
					ExceptionLogger.Log(ex);
				}
			}
			_tableForUpdate.Clear();
			_cmdsForUpdate.Clear();
		}

		/// <summary>Метод создает параметр для адаптера
		/// 
		/// </summary>
		/// <param name="prefix">Префикс для параметра</param>
		/// <param name="columnName"></param>
		/// <param name="columnType"></param>
		/// <returns></returns>
		private DbParameter CreateParametr(string prefix, string columnName, Type columnType, DataFieldPrimitive dataFieldPrimitive)
		{
			// Mdb uses OleDb parameters and any other database type uses SqlCe ones. The name is
			// prefix, underscore, column: prefix "pu_" with column "Name" gives "pu__Name", and
			// prefix "pi" gives "pi_Name".
			if (DataSource.DataBaseType == DataBaseType.Mdb)
			{
				return new System.Data.OleDb.OleDbParameter(string.Format("{1}_{0}", columnName, prefix), GetOleDbType(columnType));
			}
			return new System.Data.SqlServerCe.SqlCeParameter(string.Format("{1}_{0}", columnName, prefix), GetSqlDbType(columnType, dataFieldPrimitive));
		}

		/// <summary>
		/// Метод создает объект команды
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="cmdText"></param>
		/// <returns></returns>
		private DbCommand CreateCommand(string cmdText)
		{
			// Same split as CreateParametr; the connection is DataSource.DbConnection cast to the
			// matching provider's connection type.
			if (DataSource.DataBaseType == DataBaseType.Mdb)
			{
				return new System.Data.OleDb.OleDbCommand(cmdText, DataSource.DbConnection as System.Data.OleDb.OleDbConnection);
			}
			return new System.Data.SqlServerCe.SqlCeCommand(cmdText, DataSource.DbConnection as System.Data.SqlServerCe.SqlCeConnection);
		}

		/// <summary>Метод принимает изменения в БД для конкретной таблицы.
		/// 
		/// </summary>
		/// <param name="table"></param>
		/// <param name="adapter"></param>
		private void AcceptChanges(DataTable table, DbDataAdapter adapter)
		{
			// When writing is on, commands are built on first use and the table is written at
			// once; otherwise the table is only recorded for UpdateDelayedTables.
			if (DataSource.IsUpdatable)
			{
				if (adapter.UpdateCommand == null)
					BuildCommands(table, adapter);

				adapter.Update(table);
			}
			else
			{
				if (!_tableForUpdate.ContainsKey(table))
					_tableForUpdate.Add(table, adapter);
			}
		}

		/// <summary>Метод проверяет и переставляет команды в адаптере в соответствии с изменениями в структуре таблиц.
		/// Этот метод необходимо вызывать после внесения изменений в структуру таблиц источника данных
		/// 
		/// </summary>
		public void RebuildAdapterCommands()
		{
			// Rebuilds the commands for the main table only; the extra adapters keep theirs.
			BuildCommands(DataTable, DataAdapter);
		}

		/// <summary>Метод строит команды для адаптера по таблице
		/// 
		/// </summary>
		/// <param name="table"></param>
		/// <param name="adapter"></param>
		private void BuildCommands(DataTable table, DbDataAdapter adapter)
		{
			//Запросы на обновление, добавление, удаление
			string updateCommand = string.Format("UPDATE [{0}] SET ", table.TableName);
			string insertCommand = string.Format("INSERT INTO [{0}] (", table.TableName);
			string tempInsertCommand = string.Empty;
			// Placeholders are positional "?", so parameters must be added in the same order as
			// the columns and the id they stand for.
			string deleteCommand = string.Format("DELETE FROM [{0}] WHERE [id] = ?", table.TableName);

			List<System.Data.Common.DbParameter> updateParameters = new List<System.Data.Common.DbParameter>();//обновление
			List<System.Data.Common.DbParameter> insertParameters = new List<System.Data.Common.DbParameter>();//вставка

			// For a table T with columns id and Name, this builds "UPDATE [T] SET [id]=?, [Name]=?
			// WHERE [id] = ?" and "INSERT INTO [T] ([id], [Name]) VALUES (?, ?)", with one update
			// parameter and one insert parameter per column.
			for (int i = 0; i < table.Columns.Count; i++)
			{
				updateCommand += string.Format("[{0}]=?, ", table.Columns[i].ColumnName);
				insertCommand += string.Format("[{0}], ", table.Columns[i].ColumnName);
				tempInsertCommand += "?, ";

				DataFieldPrimitive dataFieldPrimitive = null;
				// The data field is looked up only so that GetSqlDbType can recognise image
				// fields, whose columns are typed byte[].
				if (DataSource.DataTypedSources[table.TableName] != null)
					dataFieldPrimitive = DataSource.DataTypedSources[table.TableName].DataType.DataFieldsPrimitive[table.Columns[i].ColumnName] as DataFieldPrimitive;

				//Параметры для запроса
				//на обновления
				System.Data.Common.DbParameter updateParam = CreateParametr("pu_", table.Columns[i].ColumnName, table.Columns[i].DataType, dataFieldPrimitive);
				updateParam.Direction = ParameterDirection.Input;
				updateParam.SourceColumn = table.Columns[i].ColumnName;
				updateParam.SourceVersion = DataRowVersion.Current;

				updateParameters.Add(updateParam);
				//на вставку				
				System.Data.Common.DbParameter insertParam = CreateParametr("pi", table.Columns[i].ColumnName, table.Columns[i].DataType, dataFieldPrimitive);
				insertParam.Direction = ParameterDirection.Input;
				insertParam.SourceColumn = table.Columns[i].ColumnName;
				insertParam.SourceVersion = DataRowVersion.Current;

				insertParameters.Add(insertParam);
			}

			// Strips the trailing ", " left after the last column.
			updateCommand = updateCommand.Remove(updateCommand.Length - 2);
			insertCommand = insertCommand.Remove(insertCommand.Length - 2);
			tempInsertCommand = tempInsertCommand.Remove(tempInsertCommand.Length - 2);

			insertCommand += ") VALUES (" + tempInsertCommand + ")";
			updateCommand += " WHERE [id] = ?";

			//InsertCommand
			System.Data.Common.DbCommand commandInsert = CreateCommand(insertCommand);
			commandInsert.Parameters.AddRange(insertParameters.ToArray());
			// FirstReturnedRecord lets a row returned by the command be copied back into the
			// DataRow.
			commandInsert.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;

			adapter.InsertCommand = commandInsert;

			//DeleteCommand
			System.Data.Common.DbCommand commandDelete = CreateCommand(deleteCommand);
			System.Data.Common.DbParameter paramDelete = CreateParametr("p_", "id", typeof(System.Int32), null);
			paramDelete.Direction = ParameterDirection.Input;
			paramDelete.SourceColumn = "id";
			// The delete command, like the WHERE clause of the update, reads the Original id, so a
			// row whose id was changed in memory still targets the stored record.
			paramDelete.SourceVersion = DataRowVersion.Original;

			commandDelete.Parameters.Add(paramDelete);
			commandDelete.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;

			adapter.DeleteCommand = commandDelete;

			//UpdateCommand
			System.Data.Common.DbCommand commandUpdate = CreateCommand(updateCommand);
			commandUpdate.Parameters.AddRange(updateParameters.ToArray());

			System.Data.Common.DbParameter paramUpdate = CreateParametr("p_", "id", typeof(Int32), null);
			paramUpdate.Direction = ParameterDirection.Input;
			paramUpdate.SourceColumn = "id";
			paramUpdate.SourceVersion = DataRowVersion.Original;

			// This id parameter goes last, matching the final "?" of the WHERE clause.
			commandUpdate.Parameters.Add(paramUpdate);
			commandUpdate.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;

			adapter.UpdateCommand = commandUpdate;
		}

		/// <summary>
		/// Maps a column type to an OleDb type; enums are stored as BigInt and any type not listed
		/// throws.
		/// </summary>
		private System.Data.OleDb.OleDbType GetOleDbType(Type type)
		{
			if (type == typeof(Int64)) return System.Data.OleDb.OleDbType.BigInt;
			if (type == typeof(Array) || type == typeof(byte[])) return System.Data.OleDb.OleDbType.Binary;
			if (type == typeof(Boolean)) return System.Data.OleDb.OleDbType.Boolean;
			//Практически все можно сохранить в текстовом типе
			if (type == typeof(String)) return System.Data.OleDb.OleDbType.WChar;
			if (type == typeof(Decimal)) return System.Data.OleDb.OleDbType.Decimal;
			if (type == typeof(DateTime)) return System.Data.OleDb.OleDbType.Date;
			if (type == typeof(Double)) return System.Data.OleDb.OleDbType.Double;
			if (type == typeof(Int32)) return System.Data.OleDb.OleDbType.Integer;
			if (type == typeof(Int16)) return System.Data.OleDb.OleDbType.SmallInt;
			if (type == typeof(SByte)) return System.Data.OleDb.OleDbType.TinyInt;
			if (type == typeof(UInt64)) return System.Data.OleDb.OleDbType.UnsignedBigInt;
			if (type == typeof(UInt32)) return System.Data.OleDb.OleDbType.UnsignedInt;
			if (type == typeof(UInt16)) return System.Data.OleDb.OleDbType.UnsignedSmallInt;
			if (type == typeof(Byte)) return System.Data.OleDb.OleDbType.UnsignedTinyInt;
			if (type.IsEnum) return System.Data.OleDb.OleDbType.BigInt;

			throw new Exception("OleDbType GetOleDbType(Type type): type unknown");
		}

		private System.Data.SqlDbType GetSqlDbType(Type type, DataFieldPrimitive dataFieldPrimitive)
		{
			// Checked first because image columns are typed byte[] and would otherwise map to
			// Binary.
			if (dataFieldPrimitive != null)
			{
				if (MediaTypes.IsImageSource(dataFieldPrimitive.GetPropertyType()))
					return System.Data.SqlDbType.Image;
			}

			if (type == typeof(Int64)) return System.Data.SqlDbType.BigInt;
			if (type == typeof(Array) || type == typeof(byte[])) return System.Data.SqlDbType.Binary;
			if (type == typeof(Boolean)) return System.Data.SqlDbType.Bit;
			if (type == typeof(String)) return System.Data.SqlDbType.NText;
			if (type == typeof(Decimal)) return System.Data.SqlDbType.Decimal;
			if (type == typeof(DateTime)) return System.Data.SqlDbType.DateTime;
			if (type == typeof(Double)) return System.Data.SqlDbType.Float;
			if (type == typeof(Int32)) return System.Data.SqlDbType.Int;
			if (type == typeof(Int16)) return System.Data.SqlDbType.SmallInt;
			if (type == typeof(SByte)) return System.Data.SqlDbType.TinyInt;
			// UInt16 maps to Int, and UInt32 and UInt64 both map to BigInt. Strings map to NText
			// and enums to Int.
			if (type == typeof(UInt64)) return System.Data.SqlDbType.BigInt;
			if (type == typeof(UInt32)) return System.Data.SqlDbType.BigInt;
			if (type == typeof(UInt16)) return System.Data.SqlDbType.Int;
			if (type == typeof(Byte)) return System.Data.SqlDbType.TinyInt;
			if (type.IsEnum) return System.Data.SqlDbType.Int;

			if (MediaTypes.IsImageSource(type)) return System.Data.SqlDbType.Image;

			throw new Exception("SqlDbType GetSqlDbType(Type type): type unknown");
		}
		#endregion

		IDataObject IDataTypedSource.GetDataObject(int id)
		{
			return GetDataObject(id);
		}
		/// <summary>
		/// Метод возвращает объект данных по его ID
		/// </summary>
		public DataObject GetDataObject(int id)
		{
			// Fast path by primary key. The row's object counts only if it still belongs to this
			// source; otherwise every child is compared by Id, and null means no match.
			DataObject.CustomDataRow row = _dataTable.Rows.Find(id) as DataObject.CustomDataRow;
			if (row != null)			
				if (row.DataObject != null && row.DataObject.DataTypedSource == this)
					return row.DataObject;

			// Иначе ищем в коллекции объектов 
			foreach (DataObject DataObject in DataObjects)
				if (DataObject.Id == id)
					return DataObject;

			return null;
		}

		IDataSource IDataSourceProvider.DataSource 
		{
			get { return DataSource; }
		}
		/// <summary>
		/// Источник данных
		/// </summary>
		public DataSource DataSource
		{
			// The parent tree node cast to DataSource; null when the parent is not a DataSource.
			get { return Parent as DataSource; }
		}

		IDataObjectCollection IDataTypedSource.DataObjects
		{
			get { return DataObjects; }
		}
		/// <summary>
		/// Коллекция объектов данных
		/// </summary>
		public DataObjectCollection DataObjects
		{
			get { return Children as DataObjectCollection; }
		}
		public override Galmeria.Studio.Tree.IItemCollection<Galmeria.Studio.Tree.IItem> Children
		{
			// The first access loads the source's tables when the source is opened but its tables
			// are not yet loaded, so DataObjects is filled on demand.
			get
			{
				if (DataSource != null && DataSource.IsOpened && !DataSource.IsTablesLoaded)
					DataSource.LoadTables();
				return base.Children;
			}
		}

		IDataAssembly IDataTypedSource.DataAssembly
		{
			get { return DataSource.DataAssembly; }
		}
		/// <summary>
		/// Конструктивная сборка
		/// </summary>
		public DataAssembly DataAssembly
		{
			get { return DataSource.DataAssembly; }
		}

		IDataType IExportable.DataType
		{
			get { return _dataType; }
		}
		/// <summary>
		/// Ссылка на тип данных кторого является слепком эта типизированная таблица
		/// </summary>
		public DataType DataType
		{
			get { return _dataType; }
		}

		public IDataObject UserSelect()
		{
			return DataSource.UserSelect(DataType.Type, -1);
		}


		/// <summary>
		/// Сохраняет объект в БД под заданным индексом
		/// </summary>
		public void SaveObject(object objectToSave, int id)
		{
			// Linear search by Id; when no object has the id, nothing is saved and no error is
			// raised.
			foreach (IDataObject dataObject in DataObjects)
			{
				if (dataObject.Id == id)
				{
					dataObject.SaveObject(objectToSave);
					return;
				}
			}
		}
		/// <summary>
		/// Загружает объект из БД по заданному индексу
		/// </summary>
		public void LoadObject(object objectToLoad, int id, bool isDbCash)
		{
			// Same search as SaveObject; isDbCash is passed on unchanged, and an id with no match
			// loads nothing.
			foreach (IDataObject dataObj in DataObjects)
			{
				if (dataObj.Id == id)
				{
					dataObj.LoadObject(objectToLoad, isDbCash);
					return;
				}
			}
		}

		/// <summary>
		/// Fills the caller's list with one new instance of this source's type per object, in child
		/// order, each loaded from its object.
		/// </summary>
		public void LoadTypedSource(System.Collections.IList collectionToLoad)
		{
			foreach (DataObject dataObj in DataObjects)
			{
				var objectToLoad = DataType.CreateInstance();
				dataObj.LoadObject(objectToLoad, false);
				collectionToLoad.Add(objectToLoad);
			}
		}

		/// <summary>
		/// The array has one slot per child; each instance is created from the object's own
		/// DataType rather than from this source's.
		/// </summary>
		public object[] LoadTypedSource()
		{
			var collectionToLoad = new object[DataObjects.Count];
			var i = 0;
			foreach (DataObject dataObj in DataObjects)
			{
				collectionToLoad[i] = dataObj.DataType.CreateInstance();
				dataObj.LoadObject(collectionToLoad[i], false);
				i++;
			}
			return collectionToLoad;
		}

		/// <summary>
		/// Select data from table with filter and order by expression
		/// </summary>
		/// <param name="filter">filter string</param>
		/// <param name="sort">order by string</param>
		/// <returns></returns>
		public IDataObject[] Select(string filter, string sort)
		{
			DataSource.LoadTables();

			// Filter and sort use DataTable expression syntax, for example filter "OrderNumber >
			// 2" with sort "OrderNumber DESC". The result follows the sorted row order, and each
			// row is matched to its object by comparing id.
			var dataRows = _dataTable.Select(filter, sort);
			var t = new List<IDataObject>();
			foreach (var dataRow in dataRows)
			{
				foreach (IDataObject dataObject in DataObjects)
				{
					if (dataObject.Id == (int)dataRow["id"])
						t.Add(dataObject);
				}
			}
			return t.ToArray();
		}

		private DataObject NewDataObject()
		{
			DataSource.LoadTables();
			// NewRow makes a detached CustomDataRow that already carries its DataObject; the row
			// enters the table only when the object is added. IsNew makes the collection handler
			// create the object's private objects.
			DataObject dataObj = (_dataTable.NewRow() as DataObject.CustomDataRow).DataObject;
			dataObj.IsNew = true;
			return dataObj;
		}

		public void ImportFromExcelDir()
		{
			if (AddIn.ExcelGenerator == null)
				return;

			System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			folderBrowserDialog.ShowNewFolderButton = false;
			folderBrowserDialog.Description = "";
			if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;
			string path = folderBrowserDialog.SelectedPath;
			// Subfolders are searched too; files that read as empty are skipped, and the logs of
			// all files are shown together at the end.
			var excelList = System.IO.Directory.GetFiles(path, "*.xls", System.IO.SearchOption.AllDirectories);
			var logList = new List<Galmeria.Utils.ImportExportLog>();
			foreach (var excelFile in excelList)
			{
				var rows = AddIn.ExcelGenerator.Read(excelFile);
				if (rows.Count == 0)
					continue;
				var log = ImportFromExcelRows(rows, false);
				log.FileName = excelFile;
				logList.Add((Galmeria.Utils.ImportExportLog)log);
			}
			ExcelImporter.ShowLogs(logList);
		}	

		public void ImportFromExcel()
		{
			if (AddIn.ExcelGenerator == null)
				return;

			System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
			openFileDialog.Filter = "Excel files (*.xls)|*.xls| Excel files (*.xlsx)|*.xlsx";
			if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;
			var rows = AddIn.ExcelGenerator.Read(openFileDialog.FileName);
			if (rows.Count == 0)
				return;
			// The single-file import shows its own log.
			ImportFromExcelRows(rows, true);
		}
		public Galmeria.Studio.IImportExportLog ImportFromExcelRows(List<Galmeria.Utils.IRow> rows, bool showLog)
		{
			// ExcelImporter matches the rows to objects; this method only runs it and, if asked,
			// shows the log.
			ExcelImporter excelImporter = new ExcelImporter(this, rows);
			excelImporter.Import();
			if (showLog)
				excelImporter.ShowLog();
			return excelImporter.GetLog();
		}
		public Galmeria.Studio.IImportExportLog ImportFromExcelRows(List<Galmeria.Utils.IRow> rows)
		{
			return ImportFromExcelRows(rows, false);
		}
		internal void ExportToExcel()
		{
			if (AddIn.ExcelGenerator == null)
				return;

			// Header rows from the data type come first, then one row per child.
			var data = GetExcelRows();
			AddIn.ExcelGenerator.Write(data);
		}
		/// <summary>
		/// Same layout for a list of objects chosen by the caller.
		/// </summary>
		internal void ExportToExcel(List<IDataObject> dataObjects)
		{
			if (AddIn.ExcelGenerator == null)
				return;

			List<Galmeria.Utils.IRow> data = new List<Galmeria.Utils.IRow>();
			data.AddRange(DataType.GetExcelHeader());
			foreach (var dataObj in dataObjects)
			{
				data.Add(dataObj.GetExcelRow());
			}
			AddIn.ExcelGenerator.Write(data);
		}

		public List<Galmeria.Utils.IRow> GetExcelRows()
		{
			List<Galmeria.Utils.IRow> data = new List<Galmeria.Utils.IRow>();
			data.AddRange(DataType.GetExcelHeader());
			foreach (DataObject dataObj in DataObjects)
			{
				data.Add(dataObj.GetExcelRow());
			}
			return data;
		}
		/// <summary>
		/// Таблица типизированного источника данных
		/// </summary>
		public DataTable DataTable
		{
			get
			{
				// Every read first makes sure the source's tables are loaded.
				DataSource.LoadTables();
				return _dataTable;
			}
			set
			{
				// The old table is removed from the source's DataSet and from any DataSet it still
				// belongs to before the new one is stored; the new table is not added to any
				// DataSet here.
				if (_dataTable != null)
				{
					if (DataSource.DataSet.Tables.Contains(_dataTable.TableName))
						DataSource.DataSet.Tables.Remove(_dataTable);

					if (_dataTable.DataSet != null)
						_dataTable.DataSet.Tables.Remove(_dataTable);
				}
				_dataTable = value;
			}
		}
		/// <summary>
		/// Адаптер таблицы типизированного источника данных
		/// </summary>
		public DbDataAdapter DataAdapter
		{
			get { return _adapter; }
			set { _adapter = value; }
		}
		/// <summary>
		/// Категория типа данных, по которому взяты данные в типизированном источнике данных
		/// </summary>
		public override string Category
		{
			get { return DataType.Category; }
		}
		/// <summary>
		/// Adapter-to-table-name map read by AcceptChanges; replacing it swaps the whole set of
		/// extra adapters.
		/// </summary>
		public Dictionary<DbDataAdapter, string> AdaptersForCollection
		{
			get { return _adaptersForCollection; }
			set { _adaptersForCollection = value; }
		}
		



		/// <summary>
		/// Очистка таблицы, с подтверждением
		/// </summary>
		public void ClearWithConfirmation()
		{
			Clear(true);
		}
		/// <summary>
		/// Очистка таблицы без подтверждения
		/// </summary>
		public void Clear()
		{
			Clear(false);
		}
		/// <summary>
		/// Очистка таблицы
		/// </summary>
		/// <param name="confirmation">Уточнение, выполнить ли операцию</param>
		private void Clear(bool confirmation)
		{
			// The flag stays set for the whole clear, so each removed object's row is deleted; the
			// list is copied first because removals change the collection.
			_deleteOperation = true;
			try
			{
				List<IDataObject> dataObjList = new List<IDataObject>(DataObjects.ToArray());
				RemoveDataObjects(dataObjList, confirmation);
				AcceptChanges();
			}
			finally
			{
				_deleteOperation = false;
			}
		}

		/// <summary>
		/// Удаление объекта, с подтверждением
		/// </summary>
		public bool RemoveDataObjectWithConfirmation(IDataObject dataObject)
		{
			return RemoveDataObject(dataObject, true);
		}
		public bool RemoveDataObject(IDataObject dataObject)
		{
			return RemoveDataObject(dataObject, false);
		}

		/// <summary>
		/// Удаление объекта из таблицы
		/// </summary>
		/// <param name="dataObject">Объект для удаления</param>
		/// <param name="confirmation">Уточнение, выполнить ли операцию</param>
		private bool RemoveDataObject(IDataObject dataObject, bool confirmation)
		{
			// The result is true only when the object was actually taken out of the children.
			bool isRemoved = false;
			_deleteOperation = true;
			try
			{
				// A null object returns false; the finally still resets the flag.
				if (dataObject == null)
					return false;

				// Without confirmation the question is skipped. When the user answers No, nothing
				// is removed, but AcceptChanges still runs.
				if (!confirmation || GalvaRio.Utils.MessageBox.Show("Вы действительно хотите удалить объект \"" + dataObject.Text + "\"?", "Подтвержение удаления", Galmeria.Utils.BvMessageBoxButton.YesNo, Galmeria.Utils.BvMessageBoxImage.Warning) == Galmeria.Utils.BvDialogResult.Yes)
				{
					List<IDataObject> checkLinks = CheckForLinks(dataObject);
					// Any linking object blocks the removal; only the confirming overload tells
					// the user, and the other just returns false.
					if (checkLinks.Count == 0)
					{
						isRemoved = DataObjects.Remove(dataObject as DataObject);
					}
					else
					{
						if (confirmation)
						{
							string lnkStr = "На объект \"" + dataObject.Text + "\" ссылаются следующие объекты:" + Environment.NewLine;
							// At most 10 links are listed; with 12 links, the message names the
							// first 10 and ends with "...".
							for (int i = 0; i < 10 && i < checkLinks.Count; i++)
								lnkStr += string.Format("\"{0}\"(Таблица: {1}){2}", checkLinks[i].Text, checkLinks[i].DataTypedSource.Text, Environment.NewLine);
							if (checkLinks.Count > 10)
								lnkStr += "...";
							GalvaRio.Utils.MessageBox.Show(lnkStr, "Невозможно удалить объект \"" + dataObject.Text + "\"", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
						}
					}
				}
				AcceptChanges();
			}
			finally
			{
				_deleteOperation = false;
			}
			return isRemoved;
		}

		/// <summary>
		/// Удаление списка объектов, с подтверждением
		/// </summary>
		public void RemoveDataObjectsWithConfirmation(List<IDataObject> dataObjList)
		{
			RemoveDataObjects(dataObjList, true);
		}

		/// <summary>
		/// Удаление списка объектов из таблицы
		/// </summary>
		/// <param name="dataObjList">Список объектов на удаление</param>
		/// <param name="confirmation">Уточнение, выполнить ли операцию</param>
		private void RemoveDataObjects(List<IDataObject> dataObjList, bool confirmation)
		{
			// An empty list returns before the flag is set.
			if (dataObjList.Count == 0)
				return;

			_deleteOperation = true;
			try
			{
				if (!confirmation || GalvaRio.Utils.MessageBox.Show("Вы действительно хотите удалить эти объекты(количество: " + dataObjList.Count + ")?", "Подтвержение удаления", Galmeria.Utils.BvMessageBoxButton.YesNo, Galmeria.Utils.BvMessageBoxImage.Warning) == Galmeria.Utils.BvDialogResult.Yes)
				{
					System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
					sw.Start();

					//Перебираем все объекты на удаление
					List<IDataObject> availableForRemovingDataObj = new List<IDataObject>();
					// Objects that have links are left out without a message per object; the user
					// is asked only when some, but not all, of the objects can be removed.
					foreach (var dataObj in dataObjList)
					{
						var checkLinks = CheckForLinks(dataObj);
						if (checkLinks.Count == 0)
						{
							availableForRemovingDataObj.Add(dataObj);
						}
					}

					// When none can be removed, a warning is shown and the method returns without
					// AcceptChanges; the finally still clears the flag.
					if (availableForRemovingDataObj.Count == 0)
					{
						GalvaRio.Utils.MessageBox.Show("Невозможно удалить объекты.", "Удаление", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
						return;
					}

					if (availableForRemovingDataObj.Count == dataObjList.Count ||
						GalvaRio.Utils.MessageBox.Show("Невозможно удалить все объекты. Продолжить удаление(будет удаленно объектов: " + availableForRemovingDataObj.Count + ")?", "Подтвержение удаления", Galmeria.Utils.BvMessageBoxButton.YesNo, Galmeria.Utils.BvMessageBoxImage.Warning) == Galmeria.Utils.BvDialogResult.Yes)
					{
						// The removals run between BeginUpdate and EndUpdate of the collection.
						DataObjects.BeginUpdate();

						foreach (var removingDataObj in availableForRemovingDataObj)
							DataObjects.Remove(removingDataObj as DataObject);

						DataObjects.EndUpdate();
					}

					sw.Stop();
					// The elapsed time is written to the trace output with the requested count.
					System.Diagnostics.Trace.WriteLine(string.Format("DataTypedSource.RemoveDataObjects({0}): {1}", dataObjList.Count, sw.Elapsed));
				}
				AcceptChanges();
			}
			finally
			{
				_deleteOperation = false;
			}
		}

		/// <summary>
		/// Collects the objects that block a removal: children through non-private relations whose
		/// referenced type is not obsolete, plus kits whose items link to the object. Private
		/// children are not counted, because BeforeRemove removes them with the object.
		/// </summary>
		private List<IDataObject> CheckForLinks(IDataObject dataObj)
		{
			List<IDataObject> retval = new List<IDataObject>();

			DataObject dataO = dataObj as DataObject;
			if (dataO == null)
				return retval;

			foreach (DataFieldChild dataField in DataType.DataFieldsChildren)
			{
				if (dataField.IsPrivateRef == false && !(dataField.ReferenceType as IDataType).IsObsolete)
				{
					IList<IDataObject> objList = dataField.GetData(dataObj);
					retval.AddRange(objList);
				}
			}
			retval.AddRange(CheckKitsForLinks(dataObj));
			return retval;
		}
		/// <summary>
		/// Looks at every other typed source whose type is DbKit or derives from it, and checks
		/// those of its objects whose Object is a DbKitItem.
		/// </summary>
		private IEnumerable<IDataObject> CheckKitsForLinks(IDataObject dataObj)
		{
			List<IDataObject> retval = new List<IDataObject>();
			foreach (DataTypedSource typedSource in DataSource.DataTypedSources)
			{
				if (typedSource == this)
					continue;
				if (!typeof(DbKit).IsAssignableFrom(typedSource.DataType.Type))
					continue;
				foreach (DataObject dataObjInTaS in typedSource.DataObjects)
				{
					DbKitItem kitItem = dataObjInTaS.Object as DbKitItem;
					if (kitItem == null)
						continue;
					retval.AddRange(CheckKitForLinks(kitItem, dataObj));
				}
			}
			return retval;
		}
		/// <summary>
		/// Walks the item's public properties whose database attribute marks them as LinkObject. A
		/// property holding the same instance as dataObj.Object adds the data object of the item's
		/// kit, once per call; child kit items are searched recursively.
		/// </summary>
		private IEnumerable<IDataObject> CheckKitForLinks(DbKitItem kitItem, IDataObject dataObj)
		{
			List<IDataObject> retval = new List<IDataObject>();
			System.Reflection.PropertyInfo[] properies = kitItem.GetType().GetProperties();
			for (int i = 0; i < properies.Length; i++)
			{
				DatabaseSerializableAttribute[] attributies = ReflectionHelper.GetDatabaseSerializableAttribute(properies[i]);
				if (attributies.Length > 0 && attributies[0].PropertyType == DbSerializablePropertyType.LinkObject)
				{
					IDbIdProvider value = properies[i].GetValue(kitItem, null) as IDbIdProvider;
					if (dataObj.Object == value && value != null)
					{
						IDbIdProvider kitOfKitItem = kitItem.Kit;
						var containingTypedDataSource = DataSource.DataTypedSources[kitOfKitItem.GetType()];
						// When the kit's runtime type has no typed source, the rest of this item's
						// properties are skipped, but its children are still searched.
						if (containingTypedDataSource == null)
							break;
						IDataObject kitOfKitItemaDataObject = containingTypedDataSource.GetDataObject(kitOfKitItem.DbId);
						if (kitOfKitItemaDataObject != null && !retval.Contains(kitOfKitItemaDataObject))
							retval.Add(kitOfKitItemaDataObject);
					}
				}
			}
			foreach (Galmeria.Studio.Tree.IItem item in kitItem.Children)
			{
				DbKitItem kitItemInner = item as DbKitItem;
				if (kitItemInner != null)
				{
					retval.AddRange(CheckKitForLinks(kitItemInner, dataObj));
				}
			}
			return retval;
		}

		private IDataObject _lastSelectedDataObject;
		/// <summary>
		/// Последний выбранный объект типизированного источника данных
		/// </summary>
		public IDataObject LastSelectedDataObject
		{
			get { return _lastSelectedDataObject; }
			// A non-null value also marks this source as the DataSource's last selected one; null
			// clears only the stored object.
			set
			{
				_lastSelectedDataObject = value;
				if (value != null)
					DataSource.LastSelectedTypedSource = this;
			}
		}

		/// <summary>
		/// Редактирование таблиц данных.
		/// </summary>
		public void EditWithTableEditor()
		{
			// The editor works on the live DataTable. OK saves; any other result rejects the
			// edits, which raises Rollback row events that bring the objects back in line.
			using (TableEditor tableEditor = new TableEditor())
			{
				tableEditor.Table = DataTable;
				tableEditor.DataTypedSource = this;

				if (tableEditor.ShowDialog() == DialogResult.OK)
					AcceptChanges();
				else //изменения не сохраняем
					DataTable.RejectChanges();
			}
		}
		/// <summary>
		/// Метод создает новый объект данных и добавляет его в коллекцию объектов типизированного источника данных
		/// </summary>
		public DataObject AddNewDataObject()
		{
			// AddDataObject inserts the row and creates the private objects before OnCreateInDb
			// runs, so the hook works on an object that is already in the table.
			var dataObj = NewDataObject();
			dataObj.ProductCode = AddIn.ProductCode;
			AddDataObject(dataObj);

			IDbConstructObject cwObj = dataObj.Object as IDbConstructObject;
			if (cwObj != null)
			{
				cwObj.OnCreateInDb();
				dataObj.SaveObject(cwObj);
			}
			AcceptChanges();
			return dataObj;
		}

		/// <summary>
		/// Метод создает новый объект данных и добавляет его в коллекцию объектов типизированного источника данных
		/// </summary>
		IDataObject IDataTypedSource.AddNewDataObject()
		{
			return AddNewDataObject();
		}

		/// <summary>
		/// Метод клонирует объект источника данных и добавляет его в коллекцию объектов типизированного источника данных
		/// </summary>
		/// <param name="dataObjectForClone">Объект источника данных для клонирования</param>
		/// <returns>Созданный объект, ставший клоном.</returns>
		public IDataObject CloneDataObject(IDataObject dataObjectForClone)
		{
			// The clone starts as a normal new object, with its own private objects already
			// created; the fields are then copied over it.
			DataObject clondDataObject = AddNewDataObject();

			//Примитивы
			foreach (DataFieldPrimitive dataField in dataObjectForClone.DataType.DataFieldsPrimitive)
			{
				if (!dataField.IsReadOnly)
				{
					var clonDataField = clondDataObject.DataType.DataFields[dataField.Name];
					object value = dataField.GetValue(dataObjectForClone);
					// The main field gets " - копия" appended, so "Box" becomes "Box - копия".
					if (dataField.Main)
						value = string.Format("{0} - копия", value);
					clonDataField.SetValue(clondDataObject, value);
				}
			}

			//Ссылки
			foreach (DataFieldParent dataField in dataObjectForClone.DataType.DataFieldsParent)
			{
				DataObject dataO = dataField.GetParentData(dataObjectForClone) as DataObject; 
				if (dataO != null)
				{
					// Private parents are cloned in their own source so that the two objects do
					// not share them; other parents are shared.
					if (dataField.IsPrivateRef)
					{
						DataObject clonedDataO = dataO.DataTypedSource.CloneDataObject(dataO) as DataObject;
						clondDataObject.DataType.DataFieldsParent[dataField.Name].SetValue(clondDataObject, clonedDataO);
					}
					else
					{
						clondDataObject.DataType.DataFieldsParent[dataField.Name].SetValue(clondDataObject, dataO);
					}
				}
			}

			//Файлы
			foreach (DataFieldFileReference dataField in dataObjectForClone.DataType.DataFieldsFileReference)
			{
				object value = dataField.GetValue(dataObjectForClone);
				dataField.SetValue(clondDataObject, value);
			}

			//Детки
			foreach (DataFieldChild dataField in dataObjectForClone.DataType.DataFieldsChildren)
			{
				IList<IDataObject> children = dataField.GetData(dataObjectForClone);
				// Private children are cloned one by one. Other children are linked as they are,
				// except virtual ones, which are not copied.
				if (dataField.IsPrivateRef)
				{
					List<IDataObject> clonedChildren = new List<IDataObject>();
					foreach (IDataObject child in children)
					{
						DataObject clonedChildDataO = (child as DataObject).DataTypedSource.CloneDataObject(child) as DataObject;
						clonedChildren.Add(clonedChildDataO);
					}
					clondDataObject.DataType.DataFieldsChildren[dataField.Name].SetValue(clondDataObject, clonedChildren);
				}
				else
				{
					if (!dataField.IsVirtualChildren)
						clondDataObject.DataType.DataFieldsChildren[dataField.Name].SetValue(clondDataObject, children);
				}
			}

			//Всякие общепринятые стандартные свойства
			clondDataObject.Name = dataObjectForClone.Name + " copy";
			// Just above, the name gets " copy" appended, separately from the main-field suffix;
			// the remaining standard properties are copied unchanged.
			clondDataObject.Description = dataObjectForClone.Description;
			clondDataObject.ExpandedImage = dataObjectForClone.ExpandedImage;
			clondDataObject.Image = dataObjectForClone.Image;
			clondDataObject.Category = dataObjectForClone.Category;

			DbKit currentKit = (dataObjectForClone.Object as DbKit);

			// For a kit, DataBaseExporter.ExportKit copies its content, and the KitStructure
			// field, when the type has one, takes the destination kit's structure.
			if (currentKit != null)
			{
				DbKit destKit = clondDataObject.Object as DbKit;

				DataBaseExporter.ExportKit(currentKit, destKit, DataSource);

				var kitStructure = dataObjectForClone.DataType.DataFieldsPrimitive["KitStructure"];
				if (kitStructure != null)
					kitStructure.SetValue(clondDataObject, destKit.Structure);
			}

			// Saves everything, then refreshes the clone before returning it.
			AcceptChanges();

			clondDataObject.Refresh();
			return clondDataObject;
		}

		public int GetExportableObjectsCount()
		{
			return DataObjects.Count;
		}

		IDataObject[] IExportable.GetExportableDataObjects()
		{
			return DataObjects.ToArray();
		}

		/// <summary>
		/// Sets _addOperation so that the collection Add inserts the row; a plain DataObjects.Add
		/// leaves the table untouched.
		/// </summary>
		internal void AddDataObject(DataObject dataObject)
		{
			_addOperation = true;
			DataObjects.Add(dataObject);
			_addOperation = false;
		}

		public bool Visible
		{
			get {
				// The table is hidden only when the source hides empty tables and this one has no
				// objects.
				if (!DataSource.HideEmptyTable)
					return true;
				if (DataObjects.Count == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Метод сортировки объектов данных типизированного источника данных по алфавиту
		/// </summary>
		public void SortDataObjectsByText()
		{
			List<DataObject> sortedList = new List<DataObject>();
			sortedList.AddRange(DataObjects.ToArray());
			// string.Compare uses the current culture, and List.Sort is unstable, so objects with
			// equal text keep no fixed order.
			sortedList.Sort(delegate(DataObject dataObj1, DataObject dataObj2)
			{
				return string.Compare(dataObj1.Text, dataObj2.Text);
			});

			DataObjects.BeginUpdate();

			// Clear and the re-adds reach the collection handler without touching any rows,
			// because Clear is ignored and _addOperation is false; only OrderNumber changes. Texts
			// "b" and "a" end as "a" with 1 and "b" with 2.
			DataObjects.Clear();
			for (int i = 0; i < sortedList.Count; i++)
			{
				sortedList[i].OrderNumber = i + 1;
				DataObjects.Add(sortedList[i]);
			}
			DataObjects.EndUpdate();
		}

		private bool _dataLoad;
		/// <summary>
		/// Between BeginLoadData and EndLoadData, UpdateDataObject only queues rows; EndLoadData
		/// clears the flag and replays the queue, so the two calls must be paired.
		/// </summary>
		public void BeginLoadData()
		{
			_dataLoad = true;
		}
		public void EndLoadData()
		{
			_dataLoad = false;
			Update();
		}

		//Методы для работы с sql таблицей

		public void RemoveSqlColumn(string columnName)
		{
			// Does nothing when the column is absent from the database table.
			if (!DataSource.ContainsSqlColumn(columnName, Name))
				return;
			DataSource.RemoveSqlColumn(columnName, Name);
		}

		public void ExecuteNonQuerySqlCmd(DbCommand columnsCmd)
		{
			// When writing is on, the command runs and is disposed at once; otherwise it is
			// queued, and UpdateDelayedTables later runs and disposes it.
			if (DataSource.IsUpdatable)
			{
				using (columnsCmd)
				{
					columnsCmd.ExecuteNonQuery();
				}
			}
			else
			{ 
				_cmdsForUpdate.Add(columnsCmd);
			}
		}

		/// <summary>
		/// Deletes every row of the database table named after this source, leaving the in-memory
		/// rows and objects as they are; skipped when the table does not exist.
		/// </summary>
		public void SqlClear()
		{
			if (IsSqlTableExist() == false)
				return;

			// A "]" inside the brackets is doubled, so the name "a]b" becomes "[a]]b]".
			string cmdText = string.Format("DELETE FROM [{0}]", (Name ?? string.Empty).Replace("]", "]]"));

			DbCommand dropCmd = DataSource.CreateDbCommand(cmdText, DataSource.DbConnection);

			ExecuteNonQuerySqlCmd(dropCmd);
		}

		private bool IsSqlTableExist()
		{
			// Single quotes are doubled, so "a'b" becomes 'a''b'. ExecuteScalar returns null when
			// the query yields no row, which is taken to mean the table is missing.
			string cmdText = string.Format("SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = '{0}'", (Name ?? string.Empty).Replace("'", "''"));
			DbCommand cmd = DataSource.CreateDbCommand(cmdText, DataSource.DbConnection);
			return cmd.ExecuteScalar() != null;
		}
	}
}
