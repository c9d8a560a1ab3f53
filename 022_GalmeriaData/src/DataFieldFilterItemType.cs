/*
 * Describes DataFieldFilter to the item tree and property grid as an item type that takes no part
 * in creating or editing values. It never creates instances, never matches any type, exposes no
 * editor and starts with an empty property list. Its values show in the grid as expandable
 * objects, and its setters discard what they are given.
 */
namespace Galmeria.Data {
	using Galmeria.Reflection;
	using Galmeria.Studio.Tree;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	class DataFieldFilterItemType : ItemType {
		private List<IItemProperty> _itemPropertes;

		public DataFieldFilterItemType() {
			base.Name = "PropertyFilterItemType";
			this._itemPropertes = new List<IItemProperty>();
		}

		public override object CreateInstance() {
			// No instance is created: callers get null.
			return null;
		}

		public override bool IsTypeAssignableFrom(Type type) {
			return false;
		}

		public override List<IItemProperty> ItemPropertes {
			get {
				return this._itemPropertes;
			}
		}

		public override object Editor {
			get {
				return null;
			}			
			set {
			}
		}

		public override Type Type {
			get {
				return typeof(DataFieldFilter);
			}
		}

		public override TypeConverter TypeConverter {
			get {
				// Returns a fresh ExpandableObjectConverter on each read; the setter below ignores
				// assigned converters.
				return new ExpandableObjectConverter();
			}
			set {
			}
		}
	}
}
