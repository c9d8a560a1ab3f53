/*
 * Chains a filter through a parent field. It resolves the parent data object first and then
 * applies the inner filter _fp to that object. Its Text and Name join the two parts with a dot.
 * The converter, the editor and the property type all come from the inner filter.
 */
namespace Galmeria.Data {
	using Galmeria.Studio;
	using Galmeria.Studio.Tree;
	using Galmeria.Studio.Utils;
	using System;
	using System.ComponentModel;

	internal class DataFieldParentFilter : DataFieldFilter {
		private DataFieldFilter _fp;

		public DataFieldParentFilter(IDataFieldParent parentField, DataFieldFilter fp)
			: base(parentField) {
			this._fp = fp;
		}

		public override string Text {
			get {
				// Example: parent text "Customer" and inner text "City" give "Customer.City"; Name
				// is composed the same way and both setters ignore input.
				return string.Format("{0}.{1}", _dataField.Text, _fp.Text);
			}
			set {
			}
		}

		public override string Name {
			get {
				return string.Format("{0}.{1}", _dataField.Name, _fp.Name);
			}
			set {
			}
		}

		internal override TypeConverter GetConverter() {
			return _fp.GetConverter();
		}

		public override object GetEditor() {
			return _fp.GetEditor();
		}

		public override Type GetPropertyType() {
			return _fp.GetPropertyType();
		}

		public override object GetDataFieldValue(IDataObject dataObj) {
			// _dataField is the parent field given to the constructor, cast back to
			// IDataFieldParent to reach the related object.
			var SourceDataObject = (_dataField as IDataFieldParent).GetParentData(dataObj);
			if (SourceDataObject == null) {
				// A data object with no parent yields null rather than asking the inner filter.
				return null;
			}
			return _fp.GetDataFieldValue(SourceDataObject);
		}

		internal override DataFieldFilter CreateCopy() {
			// The copy shares the same inner filter instance; only the outer wrapper is new.
			return new DataFieldParentFilter(_dataField as IDataFieldParent, _fp);
		}
	}
}
