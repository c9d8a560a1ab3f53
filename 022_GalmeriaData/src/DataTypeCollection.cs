/*
 * Adapts an item composite into a collection of data types and adds a lookup keyed by CLR type.
 */
namespace Galmeria.Data {
	using System;
	using Galmeria.Reflection;
	using Galmeria.Studio.Tree;

	internal class DataTypeCollection : ItemCollectionAdapter<DataType, IDataType>, IDataTypeCollection {
		public DataTypeCollection(IItemComposite itemComposite) : base(itemComposite) {
		}

		public IDataType this[Type type] {
			get {
				// Linear scan that returns the first data type whose Type is exactly the requested
				// type, with no subclass matching, and null if none matches.
				foreach (DataType dataType in this) {
					if (((IItemType)dataType).Type == type) {
						return dataType;
					}
				}
				return null;
			}
		}
	}
}
