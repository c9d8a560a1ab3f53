/*
 * Abstract base for database items that describe how cable-canal routes are mounted. Paired
 * attributes expose the catalog fields (designation, name, description, catalog path, image) and
 * the layer settings to both the data layer and the property grid. Subclasses supply PostDistance
 * and override SetCanal, LinkToDb, GetDbObjects and GetPartitionDbObjects to turn a route length
 * into specification items; the base versions do nothing, return null or an empty list, or throw.
 * Two static values are shared by all instances: the empty-object reference stored by
 * SetEmptyObject and the ShowCanalEquipStatic flag. The context menu's pick command is routed
 * through the overridable LinkToDb.
 */
namespace Galmeria.SCS
{
    using System;
    using System.Collections.Generic;
    using Acad;
    using Controls.UI;
    using Galmeria.Reflection;
    using Data;
    using ObjectLib.WireCommon;
    using Studio;
    using Studio.Reflection;
    using Studio.Tree;
    using Utils;
    using Wpf.PropertyGrid.Editors;
    using System.Windows.Media;

#pragma warning disable 0067
    /// <summary>
    /// Кабельная конструкция присоединяемых трасс кабельных каналов
    /// </summary>
    [ItemSerializable]
    public abstract class DbCanalMountSystem : DbKit, Galmeria.Studio.Forms.IPropertyGridImageProvider, INotSpecExtraEquipment
    {
        #region Fields


        /// <summary>
        /// Backing field for DbName; the setter also copies every assignment into Text.
        /// </summary>
        private string _dbName;

        /// <summary>
        /// Starts empty rather than null, so DbCatalog reads as an empty string until it is
        /// assigned.
        /// </summary>
        private string _dbCatalog = string.Empty;

        private string _layerName;

        /// <summary>
        /// Defaults to true, matching the DefaultValue declared on LayerIsPrintable.
        /// </summary>
        private bool _isPrintable = true;

        /// <summary>
        /// Each subclass decides where the post spacing is actually stored.
        /// </summary>
        public abstract double PostDistance { get; set; }

        public override string ToString()
        {
            // The display text is the designation, so it is null while DbName has never been set.
            return DbName;
        }

        [DataFieldPrimitive(Text = "Обозначение", Main = true, Category = "1. Общие параметры")]
        [Property(Text = "Обозначение", Category = "1. Общие параметры")]
        [PropertyOrder(100)]
        public override string DbName
        {
            get { return _dbName; }
            // The chained assignment stores the same value in both the backing field and Text,
            // keeping the designation and the displayed text in step.
            set { Text = _dbName = value; }
        }

        [DataFieldPrimitive(Text = "Наименование", Category = "1. Общие параметры")]
        [PropertyOrder(101)]
        [Property(Text = "Наименование", Category = "1. Общие параметры")]
        public string DbNaming { get; set; }

        [DataFieldPrimitive(Text = "Описание", EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = "1. Общие параметры")]
        [Property(Text = "Описание", EditorType = typeof(MultilineEditor), Category = "1. Общие параметры")]
        [PropertyOrder(102)]
        public string DbDescription { get; set; }

        [PropertyOrder(104)]
        [Property(Text = "Каталог", Category = "1. Общие параметры", Description = "Для организации сложной иерархии используйте символ '\\' для разделения ступеней.")]
        [DataFieldPrimitive(Text = "Каталог", MaxLength = 4096, Category = "1. Общие параметры", Description = "Для организации сложной иерархии используйте символ '\\' для разделения ступеней.")]
        public string DbCatalog
        {
            get { return _dbCatalog; }
            // The catalog path also becomes Category; as the description says, '\' separates the
            // levels of the hierarchy.
            set { Category = _dbCatalog = value; }
        }

        [PropertyOrder(105)]
        [DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
        [DataOldImageFieldName("DbImage")]
        public virtual DbImages DbImageRef { get; set; }

        [DataFieldPrimitive(Text = "Имя слоя", Category = "3. Слой", TypeConverter = typeof(LayersConverter))]
        [PropertyOrder(201)]
        [Property(Text = "Имя слоя", Category = "3. Слой", TypeConverter = typeof(LayersConverter))]
        public string LayerName
        {
            get { return _layerName; }
            set { _layerName = value; }
        }

        [DataFieldPrimitive(Text = "Цвет", Category = "3. Слой")]
        [PropertyOrder(202)]
        [Property(Text = "Цвет", Category = "3. Слой")]
        public CwColor LayerColor { get; set; }

        /// <summary>
        /// Integer form of LayerColor for storage: reading converts with ToArgb, and writing
        /// rebuilds the color through CwColor.ConvertIntToColor.
        /// </summary>
        public int LayerColorDbColor
        {
            get { return LayerColor.ToArgb(); }
            set { LayerColor = CwColor.ConvertIntToColor(value); }
        }

        [DataFieldPrimitive(Text = "Выводить на печать", Category = "3. Слой", DefaultValue = true)]
        [PropertyOrder(203)]
        [Property(Text = "Выводить на печать", Category = "3. Слой")]
        public bool LayerIsPrintable
        {
            get { return _isPrintable; }
            set { _isPrintable = value; }
        }

        [DataFieldPrimitive(Text = "Толщина линий", Category = "3. Слой")]
        [PropertyOrder(204)]
        [Property(Text = "Толщина линий", Category = "3. Слой")]
        public LineWeigh LayerLineWeigh { get; set; }

        /// <summary>
        /// Integer form of LayerLineWeigh; the cast back does not check that the number is a
        /// defined enum member.
        /// </summary>
        public int LayerLineWeighDbEnum
        {
            get
            {
                return (int)LayerLineWeigh;
            }
            set
            {
                LayerLineWeigh = (LineWeigh)value;
            }
        }
        #endregion

        /// <summary>
        /// The default does nothing; DbCcMountSystem overrides it to keep the argument as its
        /// canal.
        /// </summary>
        public virtual void SetCanal(object canal)
        {
        }

        public override Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem; }
        }

        /// <summary>
        /// Команды
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var menuItems = new List<ContextMenuCommandItem>();

            // The pick command is offered only for editable items, so a read-only request returns
            // an empty list.
            if (!isReadOnly)
            {
                var button = new ContextMenuCommandItem("Подобрать...")
                {
                    ClickDelegate = LinkItemClick,
                };
                menuItems.Add(button);
            }

            return menuItems;
        }

        public virtual System.Windows.Media.ImageSource GetBitmapOnLevel(double baseLevel, bool mirror)
        {
            // No image by default.
            return null;
        }

        private void LinkItemClick(MenuItemClickEventArgs eventArgs)
        {
            // Forwards to the overridable LinkToDb, so each subclass decides what picking does.
            LinkToDb();
        }
        
        public virtual void LinkToDb()
        {
            
        }

        /// <summary>
        /// Static, so one empty-object reference is shared by every mount system, and each
        /// SetEmptyObject call replaces it for all instances.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        public virtual List<IDbSpecificationObject> GetDbObjects(double length)
        {
            // Subclasses that produce specification items must override this, because the base
            // throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Static flag shared by all instances and off by default.
        /// </summary>
        private static bool _showCanalEquip = false;
        public static bool ShowCanalEquipStatic
        {
            get { return _showCanalEquip; }
            set { _showCanalEquip = value; }
        }
        
        ImageSource Studio.Forms.IPropertyGridImageProvider.PropertyGridImage
        {
            // The property grid shows the image from DbImageRef, or no image when none is linked.
            get { return DbImageRef == null ? null : DbImageRef.Image; }
        }

        string Studio.Forms.IPropertyGridImageProvider.PropertyGridImagePath
        {
            // No path is supplied, so the grid gets the image only through PropertyGridImage.
            get { return null; }
        }

        public event EventHandler PropertyGridImageChanged;
        
        private void OnPropertyGridImageChanged()
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null dereference.
            var ev = PropertyGridImageChanged;

            if (ev != null)
            {
                ev(this, EventArgs.Empty);
            }
        }

        public virtual List<IDbSpecificationObject> GetPartitionDbObjects(string key, double value) {
            // The default yields an empty list, so partitions add nothing to the specification
            // unless a subclass overrides this.
            return new List<IDbSpecificationObject>( );
        }
    }
}
#pragma warning restore 0067
