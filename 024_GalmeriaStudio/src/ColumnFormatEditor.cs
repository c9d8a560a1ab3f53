/*
 * Edits a report column's format string through ColumnFormatForm, seeding the dialog with the
 * current value and the column's data type. The UITypeEditor path reads the edited objects from
 * the property grid context. The IModalEditor path resolves the owning item through a type
 * descriptor. Both return the dialog's format on OK and the incoming format otherwise.
 */
namespace Galmeria.Studio {
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using Galmeria.Kit;
	using Galmeria.Reflection;

	public class ColumnFormatEditor : UITypeEditor, IModalEditor {
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value ) {
			string format = value != null ? value.ToString() : null;

			using( ColumnFormatForm colFmtDlg = new ColumnFormatForm() ) {
				colFmtDlg.Format = format;

				ICustomTypeDescriptor ctd = context.Instance as ICustomTypeDescriptor;
				var objects = ObjectTypeDescriptor.GetEditedObjects( ctd );
				if( objects.Count == 0 )
					return value;

				// This stays null unless every edited column shares one DataType. A mismatch
				// clears it and stops the scan, so a mixed selection returns the value unedited.
				ReportDataType colDataType = null;
				foreach( ReportConfigColumnType itemValueType in objects ) {
					if( colDataType == null )
						colDataType = itemValueType.DataType;
					else
						if( colDataType != itemValueType.DataType ) {
							colDataType = null;
							break;
						}
				}

				if( colDataType == null )
					return value;

				colFmtDlg.Type = colDataType;

				if( colFmtDlg.ShowDialog() == DialogResult.OK )
					format = colFmtDlg.Format;
			}

			return format;
		}
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ) {
			ICustomTypeDescriptor ctd = context.Instance as ICustomTypeDescriptor;
			var objects = ObjectTypeDescriptor.GetEditedObjects( ctd );
			// Selecting more than one object hides the editor button.
			return objects.Count > 1 ? UITypeEditorEditStyle.None : UITypeEditorEditStyle.Modal;
		}

		public object EditValue( ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value ) {
			string format = value != null ? value.ToString() : null;
			using( ColumnFormatForm colFmtDlg = new ColumnFormatForm() ) {
				colFmtDlg.Format = format;
				var item = customTypeDescriptor.GetPropertyOwner( propertyDescriptor ) as IItemObject;
				// Unlike the grid path, an owner that is not an IItemObject yields null rather
				// than the incoming value.
				if( item == null )
					return null;
				colFmtDlg.Type = ( (ReportConfigColumnType)item.Object ).DataType;
				if( colFmtDlg.ShowDialog() == DialogResult.OK ) {
					format = colFmtDlg.Format;
				}
			}
			return format;
		}
	}
}
