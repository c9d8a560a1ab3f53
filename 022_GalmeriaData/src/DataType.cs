/*
 * Describes one data type in the studio's item tree: its fields, its display settings and where
 * its rows come from. DataType keeps the field list, as created by CreateItemCollection, and
 * exposes it through five typed views, one per field interface. GetExcelHeader reads those views
 * to build a two-row spreadsheet header. The pre-filter and context menu are created lazily from
 * configured Type values and then cached. ReflectionDataType adds a backing CLR type, which is
 * used for assignability checks and for creating instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Galmeria.Data.Forms;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio;
using Galmeria.Studio.UI;
using Galmeria.Studio.Utils;
using Galmeria.Design;
using Galmeria.Utils;
using ItemsCollection = Galmeria.Studio.Tree.ItemSubCollection<Galmeria.Data.DataField, Galmeria.Data.IDataFieldFileReference>;

namespace Galmeria.Data
{
    /// <summary>
    /// Tree item for a data type; its children are its data fields.
    /// </summary>
    internal class DataType : ItemType, IDataType
    {
        #region private

        private Type _menuProvider;
        private IDataTypePreFilter _preFilter;
        private IDataTypeContextMenu _contextMenu;
        private bool _visible;
        /// <summary>
        /// All five views are readonly and are bound to DataFields once, in the constructor.
        /// </summary>
        private readonly ItemSubCollection<DataField, IDataFieldPrimitive> _dataFileldsPrimitive;
        private readonly ItemSubCollection<DataField, IDataFieldChildren> _dataFieldChildren;
        private readonly ItemSubCollection<DataField, IDataFieldParent> _dataFieldParent;
        private readonly ItemSubCollection<DataField, IDataFieldList> _dataFieldList;
        private readonly ItemSubCollection<DataField, IDataFieldFileReference> _dataFieldFileReference;
        private bool _isMergeCategory;
        #endregion

        /// <summary>
        /// Visible defaults to true, so a new type shows unless it is turned off.
        /// </summary>
        public DataType()
        {
            _visible = true;
            Image = Images.DataType;
            IsCategorized = true;

            // DataFields must already return the collection built by CreateItemCollection at this
            // point, because each view keeps the collection it is given here.
            _dataFileldsPrimitive =
                new ItemSubCollection<DataField, IDataFieldPrimitive>(DataFields);
            _dataFieldChildren =
                new ItemSubCollection<DataField, IDataFieldChildren>(DataFields);
            _dataFieldParent =
                new ItemSubCollection<DataField, IDataFieldParent>(DataFields);
            _dataFieldList =
                new ItemSubCollection<DataField, IDataFieldList>(DataFields);
            _dataFieldFileReference =
                new ItemSubCollection<DataField, IDataFieldFileReference>(DataFields);
        }

        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataFieldCollection(this);
        }

        #region Excel

        /// <summary>
        /// Builds two parallel rows: row 0 holds field names and row 1 holds field texts, so cell i
        /// of each row describes the same column. For example, primitive fields A and B plus a
        /// public parent field P give rows [A, B, P] and [A.Text, B.Text, P.Text]. Children and
        /// list fields never become columns.
        /// </summary>
        public List<IRow> GetExcelHeader()
        {
            List<IRow> rows = new List<IRow>();
            rows.Add(new Row());
            rows.Add(new Row());
            // Each element must be a DataFieldPrimitive, or the cast in this foreach throws; the
            // same holds for the two loops below.
            foreach (DataFieldPrimitive item in DataFieldsPrimitive)
            {
                rows[0].Cells.Add(new Cell(item.Name));
                rows[1].Cells.Add(new Cell(item.Text));
            }

            foreach (DataFieldFileReference item in DataFieldsFileReference)
            {
                rows[0].Cells.Add(new Cell(item.Name));
                rows[1].Cells.Add(new Cell(item.Text));
            }

            foreach (DataFieldParent item in DataFieldsParent)
            {
                // Parent fields marked as private references get no column.
                if(!item.IsPrivateRef)
                {
                    rows[0].Cells.Add(new Cell(item.Name));
                    rows[1].Cells.Add(new Cell(item.Text));
                }
            }
            
            return rows;
        }

        #endregion

        #region IDataType Members

        IDataAssembly IDataType.DataAssembly
        {
            // Returns null when the parent is not an IDataAssembly.
            get { return Parent as IDataAssembly; }
        }

        public DataAssembly DataAssembly
        {
            get { return Parent as DataAssembly; }
        }

        IDataFieldCollection IDataType.DataFields
        {
            get { return Children as IDataFieldCollection; }
        }

        public DataFieldCollection DataFields
        {
            get
            {
                // Null if Children is not a DataFieldCollection, which would also leave the views
                // in the constructor without a source.
                return Children as DataFieldCollection;
            }
        }

        public IItemCollection<IDataFieldPrimitive> DataFieldsPrimitive
        {
            get { return _dataFileldsPrimitive; }
        }

        public IItemCollection<IDataFieldChildren> DataFieldsChildren
        {
            get { return _dataFieldChildren; }
        }

        public IItemCollection<IDataFieldParent> DataFieldsParent
        {
            get { return _dataFieldParent; }
        }

        public IItemCollection<IDataFieldList> DataFieldsList
        {
            get { return _dataFieldList; }
        }

        public IItemCollection<IDataFieldFileReference> DataFieldsFileReference
        {
            get { return _dataFieldFileReference; }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        public Type MenuProvider
        {
            get { return _menuProvider; }
            set { _menuProvider = value; }
        }

        public Type PreFilterType { get;  set; }

        /// <summary>
        /// Created on first read and cached. Changing PreFilterType after creation has no effect on
        /// the cached filter.
        /// </summary>
        public IDataTypePreFilter PreFilter
        {
            get
            {
                if (_preFilter != null)
                    return _preFilter;

                try
                {
                    // A missing type returns null and caches nothing, so a type assigned later is
                    // still picked up.
                    if (PreFilterType == null)
                        return null;

                    _preFilter = Activator.CreateInstance(PreFilterType) as IDataTypePreFilter;

                    // The created object does not implement IDataTypePreFilter, so the cache stays
                    // null. Every later read retries the creation and logs the failure again.
                    if (_preFilter == null)
                        throw new Exception(
                            string.Format("Не создан фильтр к таблице: Table = {0}, PreFilterType = {1}", Name,
                                          PreFilterType.Name));
                }
                catch (Exception ex)
                {
                    // Creation failures, such as a type without a parameterless constructor, are
                    // only logged, and the getter returns null.
                    ExceptionLogger.Log(ex);
                }

                return _preFilter;
            }
        }

        public IDataTypeContextMenu ContextMenu
        {
            get
            {
                // Built once from _menuProvider. Unlike PreFilter, exceptions from CreateInstance
                // are not caught here. A provider that does not implement IDataTypeContextMenu
                // yields null, and the creation is retried on every read.
                if (_menuProvider != null && _contextMenu == null)
                {
                    _contextMenu = Activator.CreateInstance(_menuProvider) as IDataTypeContextMenu;
                }
                return _contextMenu;
            }
        }
        #endregion

        #region IItem Members
        public override List<IItemProperty> ItemPropertes
        {
            get
            {
                // A new list on every read; only the fields that also implement IItemProperty are
                // included.
                List<IItemProperty> propList = new List<IItemProperty>();

                foreach (var dataField in DataFields)
                {
                    var item = dataField as IItemProperty;
                    if (item != null)
                        propList.Add(item);
                }

                return propList;
            }
        }

        public override TypeConverter TypeConverter
        {
            get
            {
                // A new converter instance is returned on each access.
                return new PropertySorterConverter();
            }
        }

        public override IItem Copy()
        {
            // If base.Copy returns something that is not a DataType, clone is null and the
            // assignments below throw.
            DataType clone = base.Copy() as DataType;
            // Only settings are copied here; the cached _preFilter and _contextMenu are not
            // assigned, so the clone builds its own on first access.
            clone.Visible = Visible;
            clone.MenuProvider = MenuProvider;
            clone.PreFilterType = PreFilterType;
            clone.IsMergeCategory = IsMergeCategory;
            clone.IsSorted = IsSorted;
            clone.IsObsolete = IsObsolete;
            clone.Initializator = Initializator;
            return clone;
        }

        protected override IItem CreateItem()
        {
            return new DataType();
        }
        #endregion

        public bool IsMergeCategory
        {
            get { return _isMergeCategory; }
            set { _isMergeCategory = value; }
        }

        public override string ToString()
        {
            // Lists and trees that call ToString show the display Text, not the Name.
            return Text;
        }

        #region Properties

        /// <summary>
        /// These overrides only attach PropertyAttribute labels; get and set go straight to the
        /// base.
        /// </summary>
        [PropertyAttribute(Text = "Имя")]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [PropertyAttribute(Text = "Наименование")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [PropertyAttribute(Text = "Категория")]
        public override string Category
        {
            get { return base.Category; }
            set { base.Category = value; }
        }

        [PropertyAttribute(Text = "Описание")]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        public bool IsObsolete { get; set; }

        public Type Initializator { get; set; }
        #endregion
    }

    /// <summary>
    /// Data type backed by a CLR type held in Object.
    /// </summary>
    internal class ReflectionDataType : DataType, IObjectProvider<Type>
    {
        private Type _object;

        public Type Object
        {
            get { return _object; }
            set { _object = value; }
        }

        /// <summary>
        /// Object must be set first; a null Object throws NullReferenceException here.
        /// </summary>
        public override bool IsTypeAssignableFrom(Type type)
        {
            return Object.IsAssignableFrom(type);
        }

        public override object CreateInstance()
        {
            // Needs a type that Activator can construct without arguments; a null Object makes
            // Activator throw ArgumentNullException.
            return Activator.CreateInstance(Object);
        }

        /// <summary>
        /// Returns the same type as Object.
        /// </summary>
        public override Type Type
        {
            get { return _object; }
        }

        public override IItem Copy()
        {
            // The cast succeeds only if base.Copy produces a ReflectionDataType; otherwise clone
            // is null and the next line throws.
            ReflectionDataType clone = base.Copy() as ReflectionDataType;
            clone.Object = Object;
            return clone;
        }

        protected override IItem CreateItem()
        {
            return new ReflectionDataType();
        }
    }
}
