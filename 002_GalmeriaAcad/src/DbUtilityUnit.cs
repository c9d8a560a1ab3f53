/*
 * A kit entry that points at one piece of database equipment and carries a count. Setting DbId
 * looks up a data object of the type chosen by UtilityTypeId and assigns UtilityObject. That
 * setter moves the collection-change subscription to the new object, drops the cached data object,
 * rebuilds the label and mirrors the object's children as ViewItem wrappers. Labels come from a
 * data object that LoadDataObj caches. A weak listener on that object's Text raises RectTitle. For
 * reports, ChildReportObjects expands a utility set into items scaled by the count or creates one
 * mapping object, and GetUtilities repeats this for a whole kit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Galmeria.Acad;
using Galmeria.Platform;
using Galmeria.Studio.Tree;
using Item = Galmeria.Studio.Tree.Item;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Kit.RectPropertyControl;
using Galmeria.Utils;
using Galmeria.Platform.PlatformIfaces;

namespace Galmeria.Acad
{
    [ItemSerializable]
    [RectPropertyGridMenuProvider(typeof(DbUtilityUnitRectMenu))]
    public class DbUtilityUnit : DbKitItem, IDbSpecificationObject, IPropertyGridImageProvider, IRectPropertyItem, System.Windows.IWeakEventListener
    {
        /// <summary>
        /// The linked database object, set through UtilityObject so that the event subscriptions
        /// and the cached data object stay consistent with it.
        /// </summary>
        private IDbObject _utilityObject;
        /// <summary>
        /// Cached data object for the label; it is null when the id is not positive or no lookup
        /// has succeeded.
        /// </summary>
        private Galmeria.Data.IDataObject _dataObj;
        /// <summary>
        /// Key into DataSource.DataTypedSources that decides which type DbIdType resolves to.
        /// </summary>
        private string _utilityTypeId = string.Empty;
        /// <summary>
        /// Starts at 1 and is kept at 1 or more by SpecCount.
        /// </summary>
        private double _specCount = 1.0;

        public DbUtilityUnit()
        {
            Text = "Оборудование";
        }

        public override string Category
        {
            get
            {
                return "Комплектующие";
            }
        }

        public override string Text
        {
            get
            {
                // The cache is refreshed before every read, so the label follows a changed DbId.
                LoadDataObj();

                string result;
                if (_dataObj == null)
                {
                    result = "Неизвестное оборудование";
                }
                else
                {
                    // With data-object text "A" and a count of 2, this gives "A (2 шт.)"; a type
                    // provider with type "T" turns it into "T A (2 шт.)".
                    result = string.Format("{0} ({1} шт.)", _dataObj.Text, SpecCount);
                    var t = _dataObj.Object as IDbUtilityUnitTypeProvider;
                    if (t != null)
                    {
                        result = string.Format("{0} {1}", t.UtilityUnitType, result);
                    }
                }

                return result;
            }
        }

        protected override bool NeedLoadChildren
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the wrappers only when the object is a composite, replacing every child with a
        /// fresh ViewItem in the composite's order.
        /// </summary>
        void RefreshView()
        {
            var composite = UtilityObject as IItemComposite;
            if (composite != null)
            {
                Children.Clear();
                foreach (var child in composite.Children)
                {
                    Children.Add(new ViewItem(child));
                }
            }
        }

        public override bool AllowExpand
        {
            get
            {
                return false;
            }
        }

        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
        [Reflection.SubProperty(IsReadOnly = true)]
        public IDbObject UtilityObject
        {
            // Write order matters: unsubscribe from the old object, swap it, clear the cache so
            // LoadDataObj fetches for the new object, relabel, rebuild the wrappers, then
            // subscribe to the new object.
            get { return _utilityObject; }
            set
            {
                BeforSetUtilityObject();
                _utilityObject = value;
                _dataObj = null;
                TitleNameEx();
                RefreshView();
                AfterSetUtilityObject();
            }
        }

        /// <summary>
        /// Runs while UtilityObject still holds the old value, so the handler is removed from the
        /// object it was added to.
        /// </summary>
        void BeforSetUtilityObject()
        {
            var composite = UtilityObject as IItemComposite;
            if (composite != null)
            {
                composite.Children.CollectionChanged -= UtilityObjectChildrenChanged;
            }
        }

        void AfterSetUtilityObject()
        {
            var composite = UtilityObject as IItemComposite;
            if (composite != null)
            {
                composite.Children.CollectionChanged += UtilityObjectChildrenChanged;
            }
        }

        /// <summary>
        /// Mirrors single changes without a full rebuild: add and insert wrap the new element at
        /// the same place, and remove drops the wrapper whose Child is the removed element by
        /// reference.
        /// </summary>
        void UtilityObjectChildrenChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            switch (e.Action)
            {
                case ItemCollectionChangeAction.Add:
                    Children.Add(new ViewItem(e.Element));
                    break;
                case ItemCollectionChangeAction.Insert:
                    Children.Insert(e.Index, new ViewItem(e.Element));
                    break;
                case ItemCollectionChangeAction.Remove:
                    Children.Remove(viewitem =>
                        {
                            var i = viewitem as ViewItem;
                            return i != null && i.Child == e.Element;
                        });
                    break;
                case ItemCollectionChangeAction.Clear:
                    // After a clear or refresh the composite's children are unknown, so the whole
                    // wrapper list is rebuilt.
                    RefreshView();
                    break;
                case ItemCollectionChangeAction.Refresh:
                    RefreshView();
                    break;
            }
        }

        [RefreshProperties(RefreshProperties.All)]
        [Property(Text = "Привязка к БД", Category = " Свойства")]
        [PropertyOrder(200)]
        [TypeConverter(typeof(DbIdConverter))]
        [Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
        public int DbId
        {
            // Reads -1 when no object is linked, which LoadDataObj treats as "no data object".
            get => UtilityObject?.DbId ?? -1;
            set
            {
                // If the lookup finds nothing, UtilityObject is left unchanged and only the label
                // is rebuilt.
                var t = ToolwareModule.DatabaseProxy.GetDataObject(DbIdType, value);
                if (t != null)
                {
                    UtilityObject = t.Object as IDbObject;
                }

                TitleNameEx();
            }
        }

        [DatabaseSerializable]
        public string UtilityTypeId
        {
            get { return _utilityTypeId; }
            set { _utilityTypeId = value; }
        }

        /// <summary>
        /// Asks the database proxy for a data object of DbIdType, so the choice is limited to the
        /// type set by UtilityTypeId.
        /// </summary>
        public Galmeria.Data.IDataObject DbIdDataObjectSelector()
        {
            return ToolwareModule.DatabaseProxy.SelectDataObject(DbIdType);
        }

        public Type DbIdType
        {
            get
            {
                // Any exception while resolving the type, such as a missing key, is turned into a
                // null type.
                try
                {
                    if (DataSource != null && 
                        DataSource.DataTypedSources[_utilityTypeId] != null)
                    {
                        return DataSource.DataTypedSources[_utilityTypeId].DataType.Type;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
                return null;
            }
        }

        [Property(Text = "Количество", Category = " Свойства")]
        [DatabaseSerializable]
        [PropertyOrder(201)]
        public double SpecCount
        {
            get { return _specCount; }
            set
            {
                // The count cannot go below one: 0.5 or 0 is stored as 1, and 3 is stored as 3.
                if (value < 1)
                {
                    _specCount = 1;
                }
                else
                {
                    _specCount = value;
                }
                TitleNameEx();
            }
        }

        public bool IsSpec
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Builds the same label as Text but without the type prefix, then makes a parent
        /// DbUtilitySet refresh its combined label and raises RectTitle for the rect grid.
        /// </summary>
        void TitleNameEx()
        {
            LoadDataObj();

            string result;
            if (_dataObj == null)
            {
                result = "Неизвестное оборудование";
            }
            else
            {
                result = string.Format("{0} ({1} шт.)", _dataObj.Text, SpecCount);
            }

            Text = result;

            var parent = Parent as DbUtilitySet;
            if (parent != null)
            {
                parent.RefreshUtilitiesLabel();
            }
            
            InvokePropertyChanged("RectTitle");
        }

        void LoadDataObj()
        {
            // The cache is kept only while it exists and still has a parent; otherwise it is
            // fetched again from the current DbId.
            bool needReload = (_dataObj != null && _dataObj.Parent != null);
            if (!needReload)
            {
                // A zero, negative or missing id clears the cache, so the label falls back to
                // "Неизвестное оборудование".
                if (DbId <= 0)
                {
                    _dataObj = null;
                    return;
                }
                if (UtilityObject != null)
                {
                    Type t = UtilityObject.GetType();
                    if (t != null)
                    {
                        // The lookup uses the runtime type of the linked object together with its
                        // id.
                        _dataObj = ToolwareModule.DatabaseProxy.GetDataObject(t, DbId);
                    }

                    if (_dataObj != null)
                    {
                        // Removing before adding keeps repeated loads from registering this unit
                        // twice on the same data object's Text.
                        PropertyChangedEventManager.RemoveListener(_dataObj, this, "Text");
                        PropertyChangedEventManager.AddListener(_dataObj, this, "Text");
                    }
                }
            }
        }

        public override Enum Image
        {
            get
            {
                // Image source by precedence: the object's own image provider, then a utility
                // set's image, then the default unit image.
                if (UtilityObject is Galmeria.Data.IDbImageProvider)
                {
                    return ((UtilityObject as Galmeria.Data.IDbImageProvider).Image);
                }
                else if (UtilityObject is DbUtilitySet)
                {
                    return (UtilityObject as DbUtilitySet).Image;
                }
                else
                {
                    return Images.UtilityUnit;
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }

        #region IWeakEventListener Members

        /// <summary>
        /// Any Text change on the watched data object reaches here, and only RectTitle is
        /// re-announced so the grid rereads the label.
        /// </summary>
        public bool ReceiveWeakEvent(System.Type managerType, object sender, EventArgs e)
        {
            InvokePropertyChanged("RectTitle");
            return true;
        }

        #endregion

        #region IDbSpecificationObject Members

        public List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();
                if (UtilityObject is DbUtilitySet)
                {
                    // Each item from the set is scaled by this unit's count: an item count of 2
                    // under a unit count of 3 becomes 6.
                    result = (UtilityObject as DbUtilitySet).ChildReportObjects;
                    foreach (IDbSpecificationObject r in result)
                    {
                        r.SpecCount = r.SpecCount * SpecCount;
                    }
                    return result;
                }
                else if(UtilityObject != null)
                {
                    Type type = UtilityObject.ObjectType();
                    if (type == null) return result;
                    // A negative id yields no report object; a mapping object is built only for a
                    // type that has a parameterless constructor and implements
                    // IDbSpecificationObject.
                    if (DbId < 0) return result;
                    IDbSpecificationObject mappingObject = Activator.CreateInstance(type) as IDbSpecificationObject;
                    if (mappingObject != null)
                    {
                        mappingObject.DbId = this.DbId;
                        mappingObject.SpecCount = SpecCount;
                        result.Add(mappingObject);
                    }
                    return result;
                }
                else
                {
                    return result;
                }
            }
        }

        #endregion

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();

            // Delete is offered only when the item is editable.
            if (!isReadOnly)
            {
                ContextMenuCommandItem item = new ContextMenuCommandItem("Удалить", Galmeria.Platform.Images.Delete);
                item.ClickDelegate = RemoveItemClick;
                list.Add(item);
            }

            return list;
        }

        private void RemoveItemClick(MenuItemClickEventArgs eventArgs)
        {
            string s = "Удалить элемент " + Text + "?";
            // The unit is removed from its parent only after the user answers Yes to a prompt that
            // names it.
            if (GalvaRio.Utils.MessageBox.Show(s, "Подтверждение удаления", BvMessageBoxButton.YesNo, BvMessageBoxImage.Question) == BvDialogResult.Yes)
            {
                Parent.Children.Remove(this);
            }
        }

        /// <summary>
        /// Collects the report objects of every DbUtilityUnit the kit returns and scales each by
        /// count; a unit item of 2 in a kit taken 4 times reports 8.
        /// </summary>
        public static IEnumerable<IDbSpecificationObject> GetUtilities(DbKitItem kit, double count = 1)
        {
            List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();
            foreach (var item in kit.GetChildren<DbUtilityUnit>())
            {
                var objects = item.ChildReportObjects;
                foreach (var obj in objects)
                {
                    obj.SpecCount = obj.SpecCount * count;
                }

                result.AddRange(objects);
            }

            return result;
        }

        #region IPropertyGridImageProvider Members

        public ImageSource PropertyGridImage
        {
            get
            {
                IPropertyGridImageProvider provider = UtilityObject as IPropertyGridImageProvider;
                return provider != null ? provider.PropertyGridImage : null;
            }
        }

        public string PropertyGridImagePath
        {
            get
            {
                return string.Empty;
            }
        }

        public event EventHandler PropertyGridImageChanged;

        private void OnPropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
                PropertyGridImageChanged(this, EventArgs.Empty);
        }

        #endregion

        #region IRectPropertyItem Members

        public object RectPropertyObject
        {
            // A new wrapper is created on every read.
            get { return new DbUtilityUnitRectControlWrapper(this); }
        }

        public IList<IRectPropertyItem> RectChildrens
        {
            // Always an empty list, so the unit shows no children in the rect grid.
            get { return new List<IRectPropertyItem>(); }
        }

        public Enum RectImage
        {
            get { return Image; }
        }

        public string RectTitle
        {
            get { return Text; }
        }

        public ImageSource ObjectImage
        {
            get
            {
                return PropertyGridImage;
            }
        }

        private bool _isPropPageOpened;
        public bool IsPropPageOpened
        {
            get
            {
                return _isPropPageOpened;
            }
            set
            {
                // The change is announced so that bound rect controls follow the open state.
                _isPropPageOpened = value;
                InvokePropertyChanged("IsPropPageOpened");
            }
        }

        private bool _isChildrenExpanded;
        public bool IsChildrenExpanded
        {
            get
            {
                return _isChildrenExpanded;
            }
            set
            {
                _isChildrenExpanded = value;
                InvokePropertyChanged("IsChildrenExpanded");
            }
        }

        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {

        }

        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
        }

        public bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return true;
        }

        public bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return true;
        }

        #endregion
    }

}
