using System;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    /// <summary>
    /// The typed sources (one per table) of a data source, found by name, by the class a table
    /// stores or by its data type.
    /// </summary>
    class DataTypedSourceCollection : ItemCollectionAdapter<DataTypedSource, IDataTypedSource>, IDataTypedSourceCollection
    {
        public DataTypedSourceCollection(IItemComposite itemComposite) : base(itemComposite) { }

        /// <summary>
        /// The table of exactly this class, else the first whose class the given one derives from.
        /// </summary>
        public DataTypedSource this[Type type]
        {
            get
            {
                foreach (DataTypedSource typedSource in this)
                    if (((IItemType)typedSource.DataType).Type == type)
                        return typedSource;
                foreach (DataTypedSource typedSource in this)
                    if (typedSource.DataType.IsTypeAssignableFrom(type))
                        return typedSource;
                return null;
            }
        }

        IDataTypedSource IDataTypedSourceCollection.this[Type type]
        {
            get { return this[type]; }
        }

        public DataTypedSource this[IDataType dataType]
        {
            get
            {
                foreach (DataTypedSource typedSource in this)
                    if (typedSource.DataType == dataType)
                        return typedSource;
                return null;
            }
        }

        IDataTypedSource IDataTypedSourceCollection.this[IDataType dataType]
        {
            get { return this[dataType]; }
        }
    }
}
