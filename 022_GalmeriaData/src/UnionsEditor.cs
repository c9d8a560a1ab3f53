/*
 * Edits a child collection of a data object as a set of related objects ("unions") held in a typed
 * data source. EditValue records the owning object, its data source and the child field, then lets
 * the base editor run the dialog with copying and no duplicate entries. It then deletes from the
 * source every child still linked to the owner that is no longer in the edited list.
 */
namespace Galmeria.Data {
	using Galmeria.Design;
	using Galmeria.Reflection;
	using Galmeria.Studio.Forms;
	using Galmeria.Studio.Tree;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Windows;
	using Galmeria.Wpf.PropertyGrid.Editors;

	public class UnionsEditor : CollectionEditorBase {
		private IDataSource _dataSource;
		private IDataObject _dataObject;
		private DataFieldChild _dataField;

		protected override object EditPrimitive(object value, CollectionPropertyDescriptor pd) {
			PrimitiveCollectionEditorForm form = new PrimitiveCollectionEditorForm {
				ItemType = base._itemType.Type
			};
			// Unwraps each ReflectionItemObject into its raw value so the primitive form edits
			// plain values.
			object[] values = new object[pd.Collection.Collection.Count];
			int index = 0;
			foreach (ReflectionItemObject itemObject in pd.Collection.Collection) {
				values[index] = itemObject.Object;
				index++;
			}
			form.Values = values;
			form.ShowDialog();
			// The result list is built with the same runtime type as the original collection, so
			// that type needs a public parameterless constructor, and each value is rewrapped as
			// an item object.
			IList list = Activator.CreateInstance(pd.Collection.Collection.GetType()) as IList;
			foreach (object item in (object[])form.Values) {
				list.Add(ItemObjectCreator.CreateItemObject(item));
			}
			return list;
		}

		protected override object EditComplex(object value, CollectionPropertyDescriptor pd) {
			CollectionEditorForm form = new CollectionEditorForm {
				ItemCreator = new ItemCreator(this.CreateItem),
				ItemCopier = base.Copier,
				Items = pd.Collection.Collection,
				CanAddObjectTwice = this._canAddObjectTwice
			};
			// Cancelling the dialog leaves the property value as it was.
			if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
				return value;
			}
			return form.Items;
		}

		public override object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value) {
			this._dataObject = customTypeDescriptor.GetPropertyOwner(propertyDescriptor) as IDataObject;
			this._dataSource = ((IDataSourceProvider)this._dataObject).DataSource;
			this._dataField = ((CollectionPropertyDescriptor)propertyDescriptor).ItemProperty as DataFieldChild;
			// Properties that are not backed by a DataFieldChild pass through unedited.
			if (this._dataField == null) {
				return value;
			}
			base.CanAddObjectTwice = false;
			base.Copier = new ItemCopier(this.CopyItem);
			value = base.EditValue(customTypeDescriptor, propertyDescriptor, value);
			IList list = value as IList;
			DataTypedSource source = this._dataSource.GetDataTypedSource(this._itemType as IDataType) as DataTypedSource;
			List<DataObject> removed = new List<DataObject>();
			// Finds children whose relation field points at this owner, then keeps for deletion
			// only those not present by reference in the edited list; e.g. children A, B, C with
			// an edited list of A and C delete B.
			foreach (DataObject dataObject in source.DataObjects) {
				if (dataObject.DataType.DataFieldsParent[this._dataField.RelationField].GetValue(dataObject) == this._dataObject) {
					removed.Add(dataObject);
					foreach (object item in list) {
						if (item == dataObject) {
							removed.Remove(dataObject);
						}
					}
				}
			}
			foreach (DataObject dataObject in removed) {
				source.RemoveDataObject(dataObject);
			}
			return value;
		}

		protected override IItem CreateItem() {
			// New items are requested from the typed source for the edited item type rather than
			// constructed directly.
			return this._dataSource.GetDataTypedSource(this._itemType as IDataType).AddNewDataObject();
		}

		private IItem CopyItem(IItem item) {
			DataObject dataObject = item as DataObject;
			if (dataObject == null) {
				// Items that are not DataObjects cannot be copied and yield null.
				return null;
			}
			return dataObject.DataTypedSource.CloneDataObject(dataObject);
		}
	}
}
