/*
 * Represents an equipment entry inside an AcadUtilitySet, linked to a database record through DbId
 * and a utility type id, with a quantity. Editing DbId or the quantity in the property grid
 * reloads the record and rebuilds the title, and the parent set then refreshes its label and
 * saves. DbIdType resolves the database type from the utility type id, and ChildReportObjects
 * expands the unit into specification objects for reports. The unit is also a childless item in
 * the rect property grid, where AcadUtilityUnitRectMenu offers a delete button that removes it
 * from its parent. UgoItemData is a plain holder of a name, description, bitmap and ugo data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;


using global::Galmeria.Data;
using global::Galmeria.Data.UI;
using global::Galmeria.Kit;
using global::Galmeria.Kit.RectPropertyControl;
using global::Galmeria.Platform.PlatformIfaces;
using global::Galmeria.Reflection;
using global::Galmeria.Studio.Tree;
using global::Galmeria.Studio.UnitTest;
using global::Galmeria.Studio.Utils;


namespace Galmeria.Acad
{
    internal sealed class UgoItemData
    {
        string _name;
        public string Name
        {
            get { return _name; }
            set {
                _name = value;
            }
        }

        public string Description
        {
            get;
            set;
        }

        public System.Drawing.Bitmap BitmapImage
        { get; set; }

        /// <summary>
        /// The WPF image is converted from BitmapImage again on every read and is not cached.
        /// </summary>
        public System.Windows.Media.ImageSource Image { get { return  global::Studio.Kit.WPF.ImageConverter.Convert(BitmapImage);  } }

        public WoUgoData Data { get; set; }
    }

    [UgoType(103, Text = @"AcadUtilityUnit", Version = 3, IsDo = true, IsVisibleInUgoEditor = false)]
    [RectPropertyGridMenuProvider(typeof(AcadUtilityUnitRectMenu))]
    public class AcadUtilityUnit : AcadData, IStructureCompose, IDbSpecificationObject, IDbIdProvider, IRectPropertyItem
    {
        /// <summary>
        /// Title shown until a database record is bound.
        /// </summary>
        public AcadUtilityUnit() : base() { TitleName = "Оборудование"; }

        [UgoProperty]
        public int DbIdProp    // Now it's only for XML file
        {
            get { return _dbId; }
            set { _dbId = value; }
        }

        /// <summary>
        /// The grid-facing binding: setting it also clears the cached record so that TitleNameEx
        /// loads the record for the new id and rebuilds the title.
        /// </summary>
        [TypeConverter(typeof(DbIdConverter))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
        [PropertyOrder(200)]
        [Property(Text = "Привязка к БД", Category = " Свойства")]
        [PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Platform.Images.DbIcon1,
            HandlerType = typeof(DbIdEditorButtonHandler))]
        [RefreshProperties(RefreshProperties.All)]
        public int DbId { get { return DbIdProp; } set { DbIdProp = value; _dataObj = null; TitleNameEx(); } }

        [UgoProperty]
        public int UtilityTypeId
        {
            get { return _utilityTypeId; }
            set { _utilityTypeId = value; }
        }

        public IDataObject DbIdDataObjectSelector()
        {
            // Selection is offered only when the unit sits inside an AcadUtilitySet; otherwise
            // null is returned.
            AcadUtilitySet parent = ParentObject as AcadUtilitySet;
            if (parent == null)
            {
                return null;
            }
            return ToolwareModule.DatabaseProxy.SelectDataObject(DbIdType);
        }

        public System.Type DbIdType
        {
            get
            {
                // The type registered for _utilityTypeId is instantiated through its assembly on
                // every read; if it implements IRefToDb with a non-null EmptyDbRef, that
                // reference's type is returned, otherwise the registered type itself. Any
                // exception during lookup or creation yields null.
                try
                {
                    System.Type typ = ToolwareModule.UgoTypes.GetTypeById(_utilityTypeId);
                    IRefToDb irtd = typ.Assembly.CreateInstance(typ.FullName) as IRefToDb;
                    if (irtd == null)
                    {
                        return typ;
                    }
                    else
                    {
                        if (irtd.EmptyDbRef == null)
                        {
                            return typ;
                        }
                        else
                        {
                            return irtd.EmptyDbRef.GetType();
                        }
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Values below 1.0 are raised to 1.0: setting 0.5 stores 1.0, while 2.5 is kept.
        /// </summary>
        [UgoProperty]
        public double SpecCount { get { return _specCount; } set { if (value < 1.0) { _specCount = 1.0; } else { _specCount = value; } } }

        /// <summary>
        /// Always reports true; assignments are ignored.
        /// </summary>
        public bool IsSpec { get { return true; } set { } }

        /// <summary>
        /// Goes through the SpecCount clamp and then rebuilds the title.
        /// </summary>
        [PropertyOrder(201)]
        [Property(Text = "Количество", Category = " Свойства")]
        public double SpecCountProp { get { return SpecCount; } set { SpecCount = value; TitleNameEx(); } }


        /// <summary>
        /// The unit cannot take children but can be removed and moved up or down.
        /// </summary>
        bool IStructureCompose.IsCanAddToObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return true; }
        }

        private void TitleNameEx()
        {
            // The cached record is reused only while it is non-null and has a parent; otherwise it
            // is cleared when DbId <= 0, or reloaded when DbIdType resolves. If the type does not
            // resolve, the cache is left as it was.
            bool valid = _dataObj != null && _dataObj.Parent != null;
            if (!valid)
            {
                if (DbId <= 0)
                {
                    _dataObj = null;
                }
                else
                {
                    System.Type typ = DbIdType;
                    if (typ != null)
                    {
                        _dataObj = ToolwareModule.DatabaseProxy.GetDataObject(typ, DbId);
                    }
                }
            }

            string newName = "";
            if (_dataObj == null)
            {
                newName = "Неизвестное оборудование";
            }
            else
            {
                // For example, a record with Text "Pump" and SpecCount 2 gives "Pump (2 шт.)";
                // ToString uses the current culture, so 2.5 may appear as "2,5".
                newName = string.Format("{0} ({1} шт.)", _dataObj.Text, SpecCount.ToString());
            }
            TitleName = newName;

            // Every title rebuild refreshes the parent's label and saves the parent, so each DbId
            // or quantity edit saves the whole set.
            AcadUtilitySet parent = ParentObject as AcadUtilitySet;
            if (parent != null)
            {
                parent.RefreshUtilitiesLabel();
                parent.SaveMe();
            }
            // RectTitle reads TitleName, so the grid is told it changed.
            base.NotifyPropertyChanged("RectTitle");
        }

        public override System.Enum Image
        {
            get
            {
                return Images.Material;
            }
        }

        public override string ToString()
        {
            return TitleName;
        }

        #region IDbSpecificationObject Members

        public System.Collections.Generic.List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                // Every lookup failure returns the empty list rather than null: unresolved type,
                // negative DbId, missing record, or a record whose object is not an IDbObject.
                List<IDbSpecificationObject> objects = new List<IDbSpecificationObject>();

                // Load data to read DbObject type
                System.Type typ = DbIdType;
                if (typ == null)
                {
                    return objects;
                }

                if (DbId < 0)
                {
                    return objects;
                }

                IDataObject dataObj = ToolwareModule.DatabaseProxy.GetDataObject(typ, DbId);
                if (dataObj == null)
                {
                    return objects;
                }
                IDbObject dataObject = dataObj.Object as  IDbObject;
                if (dataObject == null)
                {
                    return objects;
                }

                if (dataObject is DbUtilitySet)
                {
                    // The nested set's items are scaled by this unit's quantity; for example, a
                    // set listing 4 outlets inside a unit with SpecCount 3 reports 12.
                    objects = (dataObject as DbUtilitySet).ChildReportObjects;
                    foreach (IDbSpecificationObject obj in objects)
                    {
                        obj.SpecCount *= SpecCount;
                    }
                    return objects;
                }

                typ = dataObject.ObjectType();         // for example, DbUtilityCable or DbUtilityOutlet

                // Create instatnce
                IDbSpecificationObject specObj = System.Activator.CreateInstance(typ) as IDbSpecificationObject;
                // Activator.CreateInstance needs a parameterless constructor; if the created
                // object is not an IDbSpecificationObject, nothing is added.
                if (specObj != null)
                {
                    specObj.DbId = DbId;
                    specObj.SpecCount = SpecCount;
                    objects.Add(specObj);
                }
                return objects;
            }
        }
        #endregion

        /// <summary>
        /// Cached database record, shared by the title and ObjectImage.
        /// </summary>
        private IDataObject _dataObj = null;

        private bool _isPropPageOpened = false;
        private bool _isChildrenExpanded = false;

        /// <summary>
        /// Matches Version = 3 in the UgoType attribute.
        /// </summary>
        public new const int version = 3;
        /// <summary>
        /// -1 means no record or utility type is bound yet.
        /// </summary>
        int _dbId = -1;
        int _utilityTypeId = -1;
        double _specCount = 1.0;



        #region IRectPropertyItem Members

        public object RectPropertyObject
        {
            get { return this; }
        }

        public IList<IRectPropertyItem> RectChildrens
        {
            // A new empty list on each read; the unit is a leaf in the rect grid.
            get { return new List<IRectPropertyItem>(); }
        }

        public Enum RectImage
        {
            get { return Images.Material; }
        }

        public string RectTitle
        {
            get { return TitleName; }
        }

        public System.Windows.Media.ImageSource ObjectImage
        {
            // Null until TitleNameEx has loaded a record.
            get { return _dataObj != null ? _dataObj.PropertyGridImage : null; }
        }

        public bool IsPropPageOpened
        {
            get{ return _isPropPageOpened;}
            set { _isPropPageOpened = value; NotifyPropertyChanged("IsPropPageOpened");}
        }

        public bool IsChildrenExpanded
        {
            get{return _isChildrenExpanded;}
            set { _isChildrenExpanded = value; NotifyPropertyChanged("IsChildrenExpanded");}
        }

        /// <summary>
        /// The unit has no children, so insertion does nothing.
        /// </summary>
        public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return;
        }

        public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
        {
            return;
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

    public class AcadUtilityUnitRectMenu : IRectPropertyGridMenuProvider
    {
        /// <summary>
        /// Each call builds a single delete button that carries the selected object, so the click
        /// handler knows what to remove.
        /// </summary>
        public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
        {
            List<RectPropertyGridButtonCommandItem> ret = new List<RectPropertyGridButtonCommandItem>();
            RectPropertyGridButtonCommandItem itDel = new RectPropertyGridButtonCommandItem() { Image = Galmeria.Platform.Images.Delete, Text = "Удалить", ToolTip = "Удалить", SelectedObject=selectedObject };
            itDel.Click += new EventHandler<RectPropertyGridButtonEventArg>(DelClick);
            ret.Add(itDel);
            return ret;
        }

        void DelClick(object sender, RectPropertyGridButtonEventArg e)
        {
            // Anything that is not a unit, or a unit without a parent, is ignored.
            AcadUtilityUnit ut = e.SelectedObject as AcadUtilityUnit;
            if (ut == null)
            {
                return;
            }

            if (ut.ParentObject == null)
            {
                return;
            }
            ut.ParentObject.RemoveChild(ut);
        }
    }
}
