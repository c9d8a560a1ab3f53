/*
 * Represents a database kit whose children are utility units. Its name, naming, description,
 * catalog and image are exposed to the property grid and to data fields. When not read-only, its
 * context menu offers an add command: the database proxy picks an object from the types
 * GetUtilityTypes returns, and the object is wrapped in a new DbUtilityUnit child. Unit texts are
 * joined into a cached label on refresh, and specification objects are gathered from every unit.
 */
using System;
using System.Collections.Generic;
using Galmeria.Data;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using System.Windows.Media;
using System.ComponentModel;

namespace Galmeria.Acad
{
    [ItemSerializable]
    public class DbUtilitySet : DbKit, IDbSpecificationObject, IDbIdProvider, IPropertyGridImageProvider
    {
        private string _dbName = "";
        private string _dbNaming;
        private string _userCategory;
        private string _utilityString = string.Empty;
        private double _specCount = 1.0;

        [PropertyOrder(1)]
        [Property(Text = "Обозначение", Category = "1. Характеристики", Description = "Обозначение узла установки")]
        [DataFieldPrimitive(Text = "Обозначение", Category = "1. Характеристики", Main = true, Description = "Обозначение узла установки")]
        public override string DbName
        {
            get { return _dbName; }
            // Setting the designation also sets Text, so Text equals the last designation set
            // through this property.
            set
            {
                _dbName = value;
                Text = value;
            }
        }

        [DataFieldPrimitive(Text = "Наименование", Category = "1. Характеристики", Description = "Наименование")]
        [PropertyOrder(2)]
        [Property(Text = "Наименование", Category = "1. Характеристики", Description = "Наименование")]
        public virtual string DbNaming
        {
            get { return _dbNaming; }
            set { _dbNaming = value; }
        }

        [DataFieldPrimitive(Text = "Описание", Category = "1. Характеристики", MaxLength = 4096, EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor))]
        [PropertyOrder(3)]
        [Property(Text = "Описание", Category = "1. Характеристики", EditorType = typeof(Wpf.PropertyGrid.Editors.MultilineEditor))]
        [Editor(typeof (Wpf.PropertyGrid.Editors.MultilineEditor), typeof (System.Windows.FrameworkElement))]
        public string DbDescription { get; set; }

        [DataFieldPrimitive(Text = "Каталог", Category = "1. Характеристики", Description = "Позволяет разбить светильники по разделам (промышленные/коммерческие/уличные и т.д.)")]
        [PropertyOrder(4)]
        public string UserCategory
        {
            get { return _userCategory; }
            set
            {
                // Stored through the base helper, which receives the field by reference; Category
                // reads this value back.
                base.SetCategoryChangedValue(ref _userCategory, value);
            }
        }

        [DataFieldParent(Text = "Изображение", Category = "1. Характеристики", MainImage=true)]
        [PropertyOrder(5)]
        [DataOldImageFieldName("DbImage")]
        public virtual DbImages DbImageRef{ get; set;}

        [Property(Text = "Список комплектующих", Category = "1. Характеристики", ReadOnly = true)]
        [PropertyOrder(6)]
        public virtual List<string> UtilityNames
        {
            get
            {
                var res = new List<string>();
                // The foreach casts each child to DbUtilityUnit, so a child of another type throws
                // InvalidCastException; the same holds for the other loops over Children.
                foreach (DbUtilityUnit util in Utilities)
                {
                    res.Add(util.Text);
                }
                return res;
            }
        }

        protected override void OnRefresh()
        {
            RefreshUtilitiesLabel();
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var rez = new List<ContextMenuCommandItem>();
            // When read-only, the list comes back empty, so no add command is offered.
            if (!isReadOnly)
            {
                rez.Add(new ContextMenuCommandItem("Добавить", Platform.Images.Add)
                            {
                                ClickDelegate = AddItemClick
                            });
            }
            return rez;
        }

        private void AddItemClick(MenuItemClickEventArgs eventArgs)
        {
            AddNewUtilityUnit();
        }

        /// <summary>
        /// Returns without change at the first of four misses: no utility types, nothing picked or
        /// the pick is not an IDbObject, no DataSource, or no typed source for the picked object's
        /// runtime type.
        /// </summary>
        private void AddNewUtilityUnit()
        {
            var set = this;
            List<Type> types = set.GetUtilityTypes();
            if (types.Count == 0)
                return;
            var dbObj = ToolwareModule.DatabaseProxy.SelectDbObjectFromTables(types) as IDbObject;
            if (dbObj == null)
                return;
            if (DataSource == null)
                return;
            // Find IDataTypedSource by real type dbObj
            Type srcType = dbObj.GetType();
            // The lookup key is the exact runtime type of the picked object, not one of the types
            // offered for selection.
            IDataTypedSource src = DataSource.DataTypedSources[srcType];
            if (src == null)
                return;
            var newUnit = new DbUtilityUnit();
            // The unit is attached before its fields are filled. The type id stores the source's
            // name, and the unit keeps both the database id and the object.
            set.Children.Add(newUnit);
            newUnit.UtilityTypeId = src.Name;
            newUnit.DbId = dbObj.DbId;
            newUnit.UtilityObject = dbObj;
            newUnit.Image = newUnit.Image;
            // The structure change is signalled once, after the unit is fully set up.
            set.OnStructureChanged();
        }


        /// <summary>
        /// Joins unit texts with newlines and no trailing separator. Texts A and B give "A\nB"; no
        /// children give an empty string.
        /// </summary>
        public void RefreshUtilitiesLabel()
        {
            string rez = string.Empty;
            foreach (DbUtilityUnit ut in Children)
            {
                if (!string.IsNullOrEmpty(rez))
                    rez += "\n";
                rez += ut.Text;
            }
            _utilityString = rez;
        }


        /// <summary>
        /// Returns a new list on every call, so changing the list does not change the children.
        /// </summary>
        public List<DbUtilityUnit> Utilities
        {
            get
            {
                var rez = new List<DbUtilityUnit>();
                foreach (DbUtilityUnit child1 in Children)
                {
                    rez.Add(child1);
                }
                return rez;
            }
        }

        /// <summary>
        /// Holds the value from the last RefreshUtilitiesLabel call; it stays stale after child
        /// changes until a refresh runs.
        /// </summary>
        public string UtilityString
        {
            get { return _utilityString; }
        }

        /// <summary>
        /// The base offers no types, so the add command does nothing unless a derived class
        /// overrides this.
        /// </summary>
        public virtual List<Type> GetUtilityTypes()
        {
            return new List<Type>();
        }

        #region Overrides of AbstractItem

        public override Enum Image
        {
            get { return Images.UtilitySet; }
        }

        #endregion

        /// <summary>
        /// Flattens each unit's report objects, in child order, into one new list.
        /// </summary>
        public List<IDbSpecificationObject> ChildReportObjects
        {
            get
            {
                var specList = new List<IDbSpecificationObject>();
                foreach (DbUtilityUnit child in Children)
                {
                    specList.AddRange(child.ChildReportObjects);
                }
                return specList;
            }
        }

        /// <summary>
        /// Defaults to 1.0.
        /// </summary>
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }

        /// <summary>
        /// Always true; assignments are ignored.
        /// </summary>
        public bool IsSpec
        {
            get { return true; }
            set {  }
        }

        #region Overrides of Object

        public override string Category
        {
            get { return UserCategory; }
        }

        /// <summary>
        /// Returns DbNaming, which is null until one is set.
        /// </summary>
        public override string ToString()
        {
            return DbNaming;
        }

        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            // Without an image reference there is no grid image; the image path is always null.
            get { return DbImageRef == null ? null : DbImageRef.Image; }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get { return null; }
        }

        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// Raises the event only when there is a subscriber.
        /// </summary>
        private void OnPropertyGridImageChanged()
        {
            if (PropertyGridImageChanged != null)
                PropertyGridImageChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
