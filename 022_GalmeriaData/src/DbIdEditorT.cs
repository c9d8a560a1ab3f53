/*
 * Edits a property holding a database id by letting the user pick an object of type T from the
 * active data source. Both entry points follow the same path, one as a standard UITypeEditor and
 * one through IModalEditor. When there is no active source, or the user picks nothing, the current
 * value comes back unchanged. Any exception is logged and the original value is returned.
 */
namespace Galmeria.Data {
	using Galmeria.Kit;
	using Galmeria.Studio.Utils;
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;

	public class DbIdEditorT<T> : UITypeEditor, IModalEditor where T: class {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			try {				
				object instance = context.Instance;
				if (instance is ICustomTypeDescriptor) {
					instance = (instance as ICustomTypeDescriptor).GetPropertyOwner(context.PropertyDescriptor);
				}

				// The source is looked up by the CLR type T, so only a data source active for T
				// can supply the selection.
				IDataSource source = AddIn.GetActiveSource(typeof(T));
				if (source == null) {
					return value;
				}

				IDataObject SelectedDataObject = source.UserSelect<T>();

				if (SelectedDataObject == null) {
					return value;
				}
				// Only the selected object's Id is stored in the property, not the object itself.
				return SelectedDataObject.Id;
			} catch (Exception exception) {
				ExceptionLogger.Log(exception);
			}
			return value;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			// Modal style makes the property grid offer a button that opens this editor as a
			// dialog.
			return UITypeEditorEditStyle.Modal;
		}

		public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value) {
			try {				

				IDataSource source = AddIn.GetActiveSource(typeof(T));
				if (source == null) {
					return value;
				}

				IDataObject SelectedDataObject = source.UserSelect<T>();

				return SelectedDataObject == null ? value : SelectedDataObject.Id;
			} catch (Exception exception) {
				ExceptionLogger.Log(exception);
			}
			return value;
		}
	}
}
