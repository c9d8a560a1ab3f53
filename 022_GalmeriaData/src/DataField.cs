/*
 * Maps item properties onto columns of a DataRow held by a DataObject, so generic get and set
 * calls read and write database values. DataField turns null into DBNull and data objects into
 * their Id on write, and DBNull back into null or an empty string on read. SetValue always
 * finishes by calling AcceptChanges on the owner's typed source; subclasses change only
 * BaseSetValue and GetValue. DataFieldParent stores a parent's Id in its own column and resolves
 * it through the related type's typed source. DataFieldChild reads no column of the owner: it
 * finds children by selecting rows whose parent column equals the owner's Id, and it rewrites
 * those parent columns, plus an optional "_index" column, to change the list.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Platform;
using System.ComponentModel;
using Galmeria.Studio;
using Galmeria.Design;

namespace Galmeria.Data
{
    /// <summary>
    /// Поле базы данных
    /// </summary>
    internal class DataField : ItemProperty, IDataField
    {
        /// <summary>
        /// Null when the parent item is not a DataType; TypeOfFieldValues depends on it being set.
        /// </summary>
        public DataType DataType { get { return Parent as DataType; } }
        IDataType IDataField.DataType { get { return Parent as IDataType; } }

        /// <summary>
        /// Normalizes the value before it reaches the row: null becomes DBNull.Value and any
        /// IDataObject becomes its Id, so the column receives only scalar values. Subclasses
        /// override this rather than SetValue, which keeps the AcceptChanges step in one place. The
        /// owner must be a DataObject; any other IItemObject makes the cast null and the row access
        /// throws.
        /// </summary>
        protected virtual void BaseSetValue(IItemObject owner, object value)
        {
            if (value == null)
            {
                value = DBNull.Value;
            }
            else if (value is IDataObject)
            {
                value = (value as IDataObject).Id;
            }
            if ((owner as DataObject).DataRow[Name] != value)
            {
                (owner as DataObject).DataRow[Name] = value;
            }
        }

        public override void SetValue(IItemObject owner, object value)
        {
            // This is a virtual call, so the DataFieldParent and DataFieldChild conversions run
            // here before the changes are accepted on the owner's typed source.
            BaseSetValue(owner, value);
            (owner as DataObject).DataTypedSource.AcceptChanges();
        }

        public override object GetValue(IItemObject owner)
        {
            object retVal = (owner as DataObject).DataRow[Name];
            // An empty string column reads back as "" rather than null, while other column types
            // fall through to the null case. For example, an empty int column yields null and an
            // empty text column yields "".
            if ((owner as DataObject).DataRow.Table.Columns[Name].DataType == typeof(string)
                && retVal == DBNull.Value)
            {
                retVal = "";
            }
            if (retVal == DBNull.Value)
            {
                return null;
            }
            return retVal;
        }

      
        /// <summary>
        /// Returns a fresh instance of this exact class; DataFieldParent and DataFieldChild
        /// override it the same way.
        /// </summary>
        protected override IItem CreateItem()
        {
            return new DataField();
        }

        /// <summary>
        /// Returns the caption (Text), not the column Name.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

  
        /// <summary>
        /// Overridden only to attach the captioned PropertyAttribute; storage stays in the base
        /// class. Name is also the DataRow column that every read and write in DataField uses.
        /// </summary>
        [PropertyAttribute(Text = "Имя")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }
     
        [PropertyAttribute(Text = "Наименование")]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [PropertyAttribute(Text = "Категория")]
        public override string Category
        {
            get
            {
                return base.Category;
            }
            set
            {
                base.Category = value;
            }
        }

        [PropertyAttribute(Text = "Описание")]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
            }
        }

    }

    /// <summary>
    /// Поле-отношение
    /// </summary>
    internal abstract class DataFieldRelation : DataField, IDataFieldRelation
    {
        /// <summary>
        /// Shared backing field for RelationType and TypeOfField, so setting either one changes
        /// both.
        /// </summary>
        private IDataType _relationType = null;

        public IDataType RelationType
        {
            get
            {
                return _relationType;
            }
            set
            {
                _relationType = value;
            }
        }

        public abstract IList<IDataObject> GetData(IDataObject owner);
        public abstract void SetData(IDataObject owner, IList<IDataObject> value);

        /// <summary>
        /// Carries the related type across to the copy; the subclasses' Copy overrides add their
        /// own flags after this.
        /// </summary>
        public override IItem Copy()
        {
            DataFieldRelation retVal = base.Copy() as DataFieldRelation;
            retVal.RelationType = RelationType;
            return retVal;
        }

        [PropertyAttribute(Text = "Таблица", Category = "Структура",
                TypeConverter = typeof(ValueListConverter<DataType>))]
        public DataType TypeOfField
        {
            get
            {
                // Yields null when the related type is an IDataType that is not a DataType.
                return _relationType as DataType;
            }
            set
            {
                _relationType = value;
            }
        }

        public List<DataType> TypeOfFieldValues
        {
            get
            {
                // Copies the DataTypes of the parent DataType's assembly into a fresh list on each
                // call, so callers may alter the list. The field must sit under a DataType;
                // otherwise DataType is null and this throws.
                return new List<DataType>(DataType.DataAssembly.DataTypes);
            }
        }
    }

    /// <summary>
    /// Ссылка на таблицу
    /// </summary>
    internal class DataFieldParent : DataFieldRelation, IDataFieldParent
    {
        public DataFieldParent()
        {
            Image = Images.DataFieldParent;
        }

        /// <summary>
        /// Resolves the stored parent Id into a data object. It reads the raw column, converts it
        /// to int, asks the owner's data source for the typed source of RelationType, and fetches
        /// the object with that Id. Returns null for a null owner or an empty column.
        /// </summary>
        public IDataObject GetParentData(IDataObject owner)
        {
            if (owner == null)
            {
                return null;
            }
		
		// GetValue here is DataField's version, so this is the raw column value.
		// DataField.GetValue already maps DBNull to null or "", so an empty column is caught as
		// null below.
		object value = base.GetValue(owner);
		if (value == null || value is DBNull)
			{
			return null;
			}

            // The column must hold a value that Convert.ToInt32 accepts, such as an int or a
            // numeric string.
            int id = Convert.ToInt32(base.GetValue(owner));
            return owner.DataSource.GetDataTypedSource(RelationType).GetDataObject(id);
        }

        public void SetParentData(IDataObject owner, IDataObject value)
        {
            // Goes through SetValue, so a DataObject is stored as its Id, null clears the column
            // to DBNull, and the change is accepted.
            SetValue(owner, value);
        }

        /// <summary>
        /// Always returns a one-element list, which holds null when there is no parent.
        /// </summary>
        public override IList<IDataObject> GetData(IDataObject owner)
        {
            IList<IDataObject> retVal = new List<IDataObject>();
            retVal.Add(GetParentData(owner));
            return retVal;
        }

        public override void SetData(IDataObject owner, IList<IDataObject> value)
        {
            // Each item overwrites the same column, so only the last one stays. For [a, b] the
            // parent becomes b, and an empty list leaves the column unchanged.
            foreach (IDataObject item in value)
            {
                SetParentData(owner, item);
            }
        }

        protected override void BaseSetValue(IItemObject owner, object value)
        {
            // Swaps a DataObject for its Id before the base conversion; other values, including
            // null, go down unchanged.
            DataObject dataObject = value as DataObject;
            if (dataObject != null)
            {
                base.BaseSetValue(owner, dataObject.Id);
                return;
            }
            base.BaseSetValue(owner, value);
        }

        public override object GetValue(IItemObject owner)
        {
            // Returns the resolved parent object rather than the stored Id, so property readers
            // see an IDataObject or null.
            return GetParentData(owner as IDataObject);
        }

        public override object Editor
        {
            get
            {
                // Falls back to DataBaseParentEditor only when no editor type is configured; each
                // read creates a new editor instance.
                if (EditorType == null)
                {
                    return new DataBaseParentEditor();
                }
                return base.Editor;
            }
        }

        public IItemType ReferenceType
        {
            get
            {
                return RelationType;
            }
        }

        bool _isPrivateRef = false;
        public bool IsPrivateRef
        {
            get
            {
                return _isPrivateRef;
            }
            set
            {
                _isPrivateRef = value;
            }
        }

        protected override IItem CreateItem()
        {
            return new DataFieldParent();
        }

        bool _isVirtualParent = false;
        public bool IsVirtualParent
        {
            get
            {
                return _isVirtualParent;
            }
            set
            {
                _isVirtualParent = value;
            }
        }

        bool _allowFilter = false;
        public bool AllowFilter
        {
            get
            {
                return _allowFilter;
            }
            set
            {
                _allowFilter = value;
            }
        }


        bool _hasOwnFilter = false;
        public bool HasOwnFilter
        {
            get
            {
                return _hasOwnFilter;
            }
            set
            {
                _hasOwnFilter = value;
            }
        }

        public bool MainImage { get; set; }

        /// <summary>
        /// Extends the relation copy with this class's flags. A flag added to this class also needs
        /// a line here, or copies lose it.
        /// </summary>
        public override IItem Copy()
        {
            DataFieldParent retVal = base.Copy() as DataFieldParent;
            retVal.MainImage = MainImage;
            retVal.HasOwnFilter = HasOwnFilter;
            retVal.AllowFilter = AllowFilter;
            retVal.IsVirtualParent = IsVirtualParent;
            retVal.IsPrivateRef = IsPrivateRef;
            return retVal;
        }
    }

    /// <summary>
    /// Typed view over an item composite's children that exposes DataField entries through
    /// IDataField.
    /// </summary>
    internal class DataFieldCollection : ItemCollectionAdapter<DataField, IDataField>, IDataFieldCollection
    {
        public DataFieldCollection(IItemComposite itemComposite)
            : base(itemComposite)
        {
        }
    }

    /// <summary>
    /// Дочерний список объектов
    /// </summary>
    internal class DataFieldChild : DataFieldRelation, IDataFieldChildren
    {
        /// <summary>
        /// Names the parent field on the related type that points back at the owner; it is also the
        /// prefix of the "_index" ordering column.
        /// </summary>
        private string _relationField = "";

        public DataFieldChild()
        {
            Image = Images.DataRelField;
        }

        /// <summary>
        /// Finds children by filtering the related type's DataTable for rows whose parent column
        /// equals the owner's Id. For example, the filter is "Owner=42" when the parent field is
        /// named Owner and the owner's Id is 42. RelationField selects the field from
        /// DataFieldsParent, but the filter text uses that field's Name.
        /// </summary>
        public override IList<IDataObject> GetData(IDataObject owner)
        {
            if (owner == null)
            {
                return null;
            }
            List<IDataObject> retVal = new List<IDataObject>();
            DataTypedSource ts = owner.DataSource.GetDataTypedSource(RelationType) as DataTypedSource;
            IDataFieldParent dfp = ts.DataType.DataFieldsParent[RelationField];
            // Each selected row must be a DataObject.CustomDataRow, which exposes the DataObject
            // the row belongs to.
            foreach (DataObject.CustomDataRow item in ts.DataTable.Select(string.Format("{0}={1}", dfp.Name, owner.Id)))
            {
                retVal.Add(item.DataObject);
            }
            // Rows are sorted by the "<RelationField>_index" column. A row without an index falls
            // back to its list position from before the sort.
            if (IsOrdered)
            {
                // Positions are captured before Sort, because sorting reorders retVal and would
                // change them.
                Dictionary<IDataObject, int> positions = new Dictionary<IDataObject, int>();
                for (int p = 0; p < retVal.Count; p++)
                {
                    positions[retVal[p]] = p;
                }
                // Take rows A (index 2), B (no index, position 1) and C (index 0): the keys are 2,
                // 1 and 0, giving C, B, A. List.Sort is not stable, so entries with equal keys may
                // come out in either order.
                retVal.Sort((o1, o2) =>
                {
                    object index1 = (o1 as DataObject).DataRow[string.Format("{0}_index", RelationField)];
                    if (index1 == DBNull.Value)
                    {
                        index1 = positions[o1];
                    }
                    // The index column must hold Int32 values; the unboxing cast throws on any
                    // other type.
                    int i1 = (int)index1;
                    object index2 = (o2 as DataObject).DataRow[string.Format("{0}_index", RelationField)];
                    if (index2 == DBNull.Value)
                    {
                        index2 = positions[o2];
                    }
                    int i2 = (int)index2;
                    return i1 - i2;
                });
            }
            return retVal;
        }

        /// <summary>
        /// Compares the current children with the new list and edits only the differences. Children
        /// missing from the new list are detached by clearing their parent column, new entries are
        /// attached by pointing their parent column at the owner, and entries in both lists stay
        /// linked. Example: old [A, B] and new [B, C] detaches A, attaches C and keeps B; with
        /// IsOrdered, B gets index 0 and C gets index 1.
        /// </summary>
        public override void SetData(IDataObject owner, IList<IDataObject> value)
        {
            if (owner == null || value == null)
            {
                return;
            }
            IList<IDataObject> oldValue = GetData(owner);
            // Entries are matched with ==, and every entry in both lists must be a DataObject for
            // these casts to succeed.
            foreach (DataObject oldObj in oldValue)
            {
                bool need = true;
                foreach (DataObject newObj in value)
                {
                    if (oldObj == newObj)
                    {
                        need = false;
                        break;
                    }
                }
                if (need)
                {
                    oldObj.DataType.DataFieldsParent[RelationField].SetParentData(oldObj, null);
                }
            }

            for (int index = 0; index < value.Count; index++)
            {
                DataObject target = value[index] as DataObject;
                bool need = true;
                foreach (DataObject oldValueObj in oldValue)
                {
                    if (oldValueObj == target)
                    {
                        need = false;
                        break;
                    }
                }
                if (need)
                {
                    target.DataType.DataFieldsParent[RelationField].SetParentData(target, owner);
                }
                // Written for every entry, kept or new, so the whole order is renumbered from 0.
                // This write goes straight to the row and is not followed by AcceptChanges here.
                if (IsOrdered)
                {
                    target.DataRow[string.Format("{0}_index", RelationField)] = index;
                }
            }
        }

        public override object GetValue(IItemObject owner)
        {
            return GetData(owner as IDataObject);
        }

        protected override void BaseSetValue(IItemObject owner, object value)
        {
            // Anything that is not an IList<IDataObject>, including null, is ignored, so null does
            // not clear the children.
            IList<IDataObject> values = value as IList<IDataObject>;
            if (values == null)
            {
                return;
            }
            SetData(owner as DataObject, values);
        }


        public IItemType ReferenceType
        {
            get
            {
                return RelationType;
            }
        }

        public override object Editor
        {
            get
            {
                // Replaces only the stock CollectionEditor with DataCollectionEditor; any other
                // configured editor passes through.
                if (EditorType == typeof(System.ComponentModel.Design.CollectionEditor))
                {
                    return new DataCollectionEditor();
                }
                return base.Editor;
            }
        }

        bool _isPrivateRef = false;
        public bool IsPrivateRef
        {
            get
            {
                return _isPrivateRef;
            }
            set
            {
                _isPrivateRef = value;
            }
        }

        bool _isOrdered = false;
        public bool IsOrdered
        {
            get
            {
                return _isOrdered;
            }
            set
            {
                _isOrdered = value;
            }
        }

        protected override IItem CreateItem()
        {
            return new DataFieldChild();
        }

        public override IItem Copy()
        {
            DataFieldChild retVal = base.Copy() as DataFieldChild;
            retVal.RelationField = RelationField;
            retVal.IsOrdered = IsOrdered;
            return retVal;
        }

        /// <summary>
        /// Ключевое поле
        /// </summary>
        [PropertyAttribute(Text = "Ключевое поле", Category = "Структура",
                TypeConverter = typeof(ValueListConverter<string>))]
        public string RelationField
        {
            get
            {
                return _relationField;
            }
            set
            {
                _relationField = value;
            }
        }

        public List<string> RelationFieldValues
        {
            get
            {
                // Collects the captions (Text) of each parent field on the related type, or
                // returns an empty list when TypeOfField is null.
                List<string> retVal = new List<string>();
                if (TypeOfField != null)
                {
                    foreach (DataFieldParent item in TypeOfField.DataFieldsParent)
                    {
                        retVal.Add(item.Text);
                    }
                }
                return retVal;
            }
        }

        public bool IsVirtualChildren { get; set; }
    }
}
